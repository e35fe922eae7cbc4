using UnityEngine;

public enum WeaponType {
    Hand,
    Gun,
    Grenade,
    launcher
}

public class Weapon : MonoBehaviour {
    public WeaponType type;
    public GameObject icon;
    public bool IsLocked;
    public bool CanShoot = true;

    public int ammo;             // rounds in reserve; for grenades, all that are left
    public int loadedBullets;    // rounds in the magazine
    public int magazineSize = 10;
    public int shopAmmo = 30;

    public float timeGap = 0.2f;
    public float reloadTime = 1.5f;
    public float range = 100f;
    public int gunDamage = 20;
    public int damageForce = 100;
    public float recoil = 2f;
    public float shootFOV = 55f;

    public Transform fakeRocket;
    public Transform fakeNade;
    public float throwForce = 15f;
    public float explodeDelay = 3f;
    public int throwPower = 5;   // above 10 it is a snowball

    public ParticleSystem muzzleFlash;
    public AudioClip shotSound;

    Animator anim;

    void Awake() {
        anim = GetComponent<Animator>();
    }

    public void UpdateBulletCounter() {
        string s;
        if (type == WeaponType.Hand)
            s = string.Empty;
        else if (type == WeaponType.Grenade)
            s = ammo.ToString();
        else
            s = loadedBullets + "/" + ammo;

        UIManager.Instance.UpdateBulletCounterText(s);
    }

    public void Reload() {
        if (ammo > 0 && CanShoot) {
            CanShoot = false;
            if (anim)
                anim.SetTrigger("Reload");
            Invoke("LoadMagazine", reloadTime);
        }
    }

    public void LoadMagazine() {
        if (type == WeaponType.Grenade) {
            loadedBullets = ammo > 0 ? 1 : 0;
            HideHandGrenade(ammo == 0);
        }
        else {
            int take = Mathf.Min(magazineSize - loadedBullets, ammo);
            loadedBullets += take;
            ammo -= take;
        }

        if (fakeRocket != null)
            fakeRocket.gameObject.SetActive(loadedBullets > 0);

        CanShoot = true;
        UpdateBulletCounter();
    }

    public void ShootGunFx() {
        if (anim)
            anim.SetTrigger("Shoot");

        if (type == WeaponType.Grenade) {
            GameManager.Instance.SpawnGrenade(fakeNade, Camera.main.transform.forward * throwForce, explodeDelay, throwPower);
            ammo--;
            loadedBullets = 0;
            HideHandGrenade(true);
            Invoke("LoadMagazine", timeGap);
        }
        else if (type == WeaponType.Gun) {
            loadedBullets--;
            if (muzzleFlash)
                muzzleFlash.Play();
        }

        if (shotSound)
            AudioManager.Instance.PlayGlobalAudio(shotSound);
        UpdateBulletCounter();
    }

    public void BulletHitTheMan(bool hitMan, ManAI man) {
        man.TakeDamage(gunDamage, transform.forward * damageForce, false);
        AudioManager.Instance.PlayGlobalAudio(AudioManager.Instance.slap);
    }

    public void BulletHitTheMan(bool hitMan, Rigidbody body) {
        body.AddForce(transform.forward * damageForce, ForceMode.Impulse);
        AudioManager.Instance.PlayGlobalAudio(AudioManager.Instance.slap);
    }

    public void HideHandGrenade(bool hide) {
        if (fakeNade != null)
            fakeNade.gameObject.SetActive(!hide);
    }
}
