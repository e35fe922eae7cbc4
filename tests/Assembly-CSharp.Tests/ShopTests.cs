using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : Game
{
    [Fact]
    public void Death_ragdolls_slows_time_says_wasted_and_restarts_the_game()
    {
        ToGame();
        Player.TakeDamage(60);
        Assert.Equal(0.4f, UI.healthBarImg.fillAmount, 3);
        Assert.True(UI.GetComponent<Animator>().GetBool("Hurt"));
        Player.TakeDamage(60);
        Assert.True(Go("PlayerRagdoll").activeSelf);
        Assert.False(Go("Player").activeSelf);
        Assert.Equal(0.33f, Time.timeScale, 3);
        Assert.Contains(UI.gameOverTxt.text, UI.gameOverMsgs);
        Assert.True(UI.GetComponent<Animator>().GetBool("GameOver"));
        var oldManager = GameManager.Instance;
        Wait(6.2f);
        Assert.Equal(1, ProgressManager.Instance.deaths);
        Assert.True(Printed("Deaths: 1"));
        Assert.NotSame(oldManager, GameManager.Instance);
        Assert.Equal(100, Player.health);

        Run("send Canvas GoToMenu");
        Wait(2.1f);
        Assert.True(Printed("AMenu.showRateCenter 1"));
    }

    [Fact]
    public void Cash_in_view_is_collected_with_F_or_the_button()
    {
        ToGame();
        GameManager.Instance.SpawnCash(new Vector3(0, 1, 4));
        var cash = Host.Objects.First(o => o.name == "Cash(Clone)");
        cash.GetComponent<Rigidbody>().isKinematic = true;
        cash.transform.position = new Vector3(0, 1.6f, 4);
        Wait(0.2f);
        Assert.True(UI.moneyButton.activeSelf);
        Run("key F");
        Assert.False(cash);
        Assert.InRange(Bank.Instance.MyMoney, 110, 135);
        Assert.True(Printed("[moneyText] " + Bank.Instance.MyMoney + "$"));
    }

    [Fact]
    public void Stunt_money_is_paid_capped_and_halved_in_low_gravity()
    {
        ToGame();
        UI.UpdateScore("s", 5000);
        Assert.Equal(150, Bank.Instance.MyMoney);
        UI.UpdateScore("s", 105000);
        Assert.Equal(350, Bank.Instance.MyMoney);
        Assert.Equal("+ 200", UI.moneyAddedText.text);
        GameManager.Instance.ActivateCheat(0);
        UI.UpdateScore("s", 115000);
        Assert.Equal(400, Bank.Instance.MyMoney);
        UI.UpdateScore("s", 115050);
        Assert.Equal(400, Bank.Instance.MyMoney);
    }

    [Fact]
    public void Buy_a_weapon_ammo_and_a_property_save_and_have_them_back_at_the_next_start()
    {
        ToGame();
        Bank.Instance.MyMoney = 3500;
        Place(-20, 0);
        Wait(0.2f);
        Assert.True(UI.weaponBuyButton.activeSelf);
        Run("key F");
        Assert.False(Shooter.Guns[2].IsLocked);
        Assert.Equal(3000, Bank.Instance.MyMoney);

        Select("Pistol");
        Place(-15, 0);
        Wait(0.2f);
        Assert.True(UI.ammoButton.activeSelf);
        Run("key F");
        Assert.Equal(60, Shooter.Guns[1].ammo);
        Assert.Equal(2950, Bank.Instance.MyMoney);
        Assert.Equal("10/60", UI.bulletCountText.text);

        Place(-25, 0);
        Wait(0.2f);
        Assert.True(UI.garageBtn.activeSelf);
        Run("send Canvas BuyProperty");
        Assert.False(Go("PropertyLock").activeSelf);
        Assert.Equal(950, Bank.Instance.MyMoney);

        Run("send Canvas SaveGame");
        Assert.True(UI.GetComponent<Animator>().GetBool("ShowMsg"));
        SceneManager.LoadScene(2);
        Wait(0.5f);
        Assert.False(Shooter.Guns[2].IsLocked);
        Place(-20, 0);
        Wait(0.2f);
        Run("key F");
        Assert.Equal(950, Bank.Instance.MyMoney);
        Assert.Equal(60, Shooter.Guns[1].ammo);
        Assert.False(Go("PropertyLock").activeSelf);
        Assert.DoesNotContain(Host.Objects, o => o.GetComponent<PropertyDealer>());
    }

    [Fact]
    public void Not_enough_money_buys_nothing()
    {
        ToGame();
        Bank.Instance.MyMoney = 40;
        Place(-20, 0);
        Wait(0.2f);
        Run("send Canvas BuyWeapon", "send Canvas BuyAmmo");
        Place(-25, 0);
        Wait(0.2f);
        Run("send Canvas BuyProperty");
        Assert.True(Shooter.Guns[2].IsLocked);
        Assert.Equal(0, Shooter.CurrentGun.ammo);
        Assert.True(Go("PropertyLock").activeSelf);
        Assert.Equal(40, Bank.Instance.MyMoney);
    }

    [Fact]
    public void Walking_into_the_save_point_saves()
    {
        ToGame();
        Bank.Instance.MyMoney = 777;
        Place(-20, -20);
        Wait(0.1f);
        Assert.Equal(777, PlayerPrefs.GetInt(MyPlayerPrefs.Money));
    }

    [Fact]
    public void The_car_parked_in_the_garage_is_saved_and_there_at_the_next_start()
    {
        ToGame();
        Object.Instantiate(GameManager.Instance.garageCars[5], Go("Garage").transform.position, Quaternion.identity);
        Wait(0.1f);
        Run("send Canvas SaveGame");
        Assert.Equal(5, PlayerPrefs.GetInt(MyPlayerPrefs.GarageCar));
        SceneManager.LoadScene(2);
        Wait(0.2f);
        var car = Go("GarageCar5(Clone)");
        Assert.True(car.activeInHierarchy);
        Assert.Equal(Go("Garage").transform.position.x, car.transform.position.x);
    }

    [Fact]
    public void The_store_grants_nothing_unpaid_and_grants_when_a_test_makes_it_pay()
    {
        ToGame();
        Run("send Phone Click_RemoveAds", "send Phone Click_BuyCash 1", "send Phone Click_BuyCash 4");
        Assert.Equal(100, Bank.Instance.MyMoney);
        Assert.Equal(0, PlayerPrefs.GetInt(MyPlayerPrefs.AdFree));

        StandardPurchasingModule.Instance().useFakeStoreAlways = true;
        SceneManager.LoadScene(2);
        Wait(0.2f);
        Assert.True(Printed("[shopPriceTxts0] $0.01"));
        Run("send Phone Click_RemoveAds", "send Phone Click_BuyCash 2");
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.AdFree));
        Assert.Equal(5100, Bank.Instance.MyMoney);
        Assert.True(Printed("[moneyText] 5100$"));
    }
}
