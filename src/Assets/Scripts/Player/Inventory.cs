using UnityEngine;

public class Inventory : MonoBehaviour {
    public static Inventory Instance;

    public Bank bank;
    public Shooter shooter;
    public PropertyDealer[] properties;
    public int ammoPrice = 50;

    void Awake() {
        Instance = this;
        LoadGame();
    }

    void LoadGame() {
        bank.MyMoney = PlayerPrefs.GetInt(MyPlayerPrefs.Money, bank.MyMoney);

        for (int i = 0; i < shooter.Guns.Length; i++) {
            Weapon gun = shooter.Guns[i];
            gun.IsLocked = PlayerPrefs.GetInt(MyPlayerPrefs.GunLocked + i, gun.IsLocked ? 1 : 0) == 1;
            gun.ammo = PlayerPrefs.GetInt(MyPlayerPrefs.GunAmmo + i, gun.ammo);
            gun.loadedBullets = PlayerPrefs.GetInt(MyPlayerPrefs.GunLoaded + i, gun.loadedBullets);
        }

        foreach (GunId stand in FindObjectsOfType<GunId>()) {
            if (!shooter.Guns[stand.id].IsLocked)
                stand.bought = true;
        }

        foreach (PropertyDealer property in properties) {
            if (PlayerPrefs.GetInt(MyPlayerPrefs.Property + property.propertyId, 0) == 1)
                property.bought = true;
        }
    }

    public void BuyGun(GunId gunId) {
        if (Bank.Instance.MyMoney < gunId.price)
            return;

        Weapon gun = GameManager.Instance.shooter.Guns[gunId.id];
        Bank.Instance.DeductMoney(gunId.price);
        gun.IsLocked = false;
        gunId.bought = true;
        AudioManager.Instance.PlayGlobalAudio(AudioManager.Instance.cash);
        ProgressManager.Instance.ReportGunPurchase(gun.name);
    }

    public void BuyAmmo() {
        if (Bank.Instance.MyMoney < ammoPrice)
            return;

        Weapon gun = GameManager.Instance.shooter.CurrentGun;
        Bank.Instance.DeductMoney(ammoPrice);
        gun.ammo += gun.shopAmmo;
        if (gun.type == WeaponType.Grenade)
            GameManager.Instance.shooter.totalGrenades = gun.ammo;

        if (gun.loadedBullets == 0)
            gun.LoadMagazine();
        else
            gun.UpdateBulletCounter();
        AudioManager.Instance.PlayGlobalAudio(AudioManager.Instance.cash);
    }

    public void BuyProperty() {
        GameObject inView = GameManager.Instance.player.gb.GetObjectInView();
        PropertyDealer dealer = inView != null ? inView.GetComponent<PropertyDealer>() : null;
        if (dealer == null || Bank.Instance.MyMoney < dealer.price)
            return;

        Bank.Instance.DeductMoney(dealer.price);
        dealer.UnlockProperty();
    }

    public void SaveGameAll() {
        PlayerPrefs.SetInt(MyPlayerPrefs.Money, Bank.Instance.MyMoney);

        for (int i = 0; i < shooter.Guns.Length; i++) {
            Weapon gun = shooter.Guns[i];
            PlayerPrefs.SetInt(MyPlayerPrefs.GunLocked + i, gun.IsLocked ? 1 : 0);
            PlayerPrefs.SetInt(MyPlayerPrefs.GunAmmo + i, gun.ammo);
            PlayerPrefs.SetInt(MyPlayerPrefs.GunLoaded + i, gun.loadedBullets);
        }

        foreach (PropertyDealer property in properties) {
            if (property && property.bought)
                PlayerPrefs.SetInt(MyPlayerPrefs.Property + property.propertyId, 1);
        }

        foreach (Garage garage in FindObjectsOfType<Garage>())
            garage.SaveParkedCar();

        PlayerPrefs.Save();
    }
}
