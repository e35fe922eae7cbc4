using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PhoneTests : Game
{
    [Fact]
    public void Phone_apps_order_a_car_free_coins_and_coin_buys()
    {
        ToGame();
        Run("send Canvas ShowMobile true", "send Phone Click_OpenCarApp true", "send Phone Click_OpenCoinApp true");
        Assert.True(UI.GetComponent<Animator>().GetBool("ShowMob"));
        Assert.True(Go("carApp").activeSelf && Go("coinApp").activeSelf);
        Run("send Phone Click_OrderLambo", "wait 0.2");
        var lambo = Go("GarageCar3(Clone)");
        Assert.Equal(7f, lambo.transform.position.z, 0);
        Run("send Phone Click_GetFreeCoins");
        Assert.Equal(300, Bank.Instance.MyMoney);
        Run("send Phone GetChair_Coins", "send Phone GetFormulaCar_Coins");
        Assert.Equal(300, Bank.Instance.MyMoney);
        Assert.Equal(1, Host.Objects.Count(o => o.name.EndsWith("(Clone)") && o.GetComponent<VehicleParent>() && o.activeInHierarchy && o.name != "FollowCar(Clone)"));
        Bank.Instance.MyMoney = 1500;
        Run("send Phone GetChair_Coins", "send Phone GetFormulaCar_Coins");
        Assert.Equal(101, Bank.Instance.MyMoney);
        Assert.True(Go("GarageCar14(Clone)") && Go("GarageCar13(Clone)"));
        Run("send Phone Click_OrderDrifty", "wait 0.2");
        Assert.NotNull(Get<MobileInputGet>("GarageCar1(Clone)").backWheel);
        Run("send Phone Click_OpenCarApp false", "send Canvas ShowMobile false");
        Assert.False(Go("carApp").activeSelf || UI.GetComponent<Animator>().GetBool("ShowMob"));
    }

    [Fact]
    public void Cheat_codes_toggle_on_and_off_and_a_wrong_code_says_so()
    {
        ToGame();
        Run("send Phone Click_OpenCheatsApp true");
        Run("set cheatInput InputField.text MOON");
        Run("send Phone ProcessEnteredCheat");
        Assert.Equal(-2f, Physics.gravity.y);
        Assert.Equal("Cheat Activated!", UI.actionText.text);
        Run("send Phone ProcessEnteredCheat");
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.Equal("Cheat DeActivated!", UI.actionText.text);
        Run("set cheatInput InputField.text nope");
        Run("send Phone ProcessEnteredCheat");
        Assert.Equal("Wrong Cheat!", UI.actionText.text);
    }

    [Fact]
    public void Every_cheat_does_its_thing()
    {
        ToGame();
        var gm = GameManager.Instance;
        gm.ActivateCheat(1); Assert.Equal(0.5f, Player.transform.localScale.y);
        gm.ActivateCheat(2); Assert.Equal(3f, Player.transform.localScale.y);
        gm.ActivateCheat(2); Assert.Equal(1f, Player.transform.localScale.y);
        gm.ActivateCheat(3); Assert.Equal(27f, Player.controller.GetSpeed());
        gm.ActivateCheat(3); Assert.Equal(9f, Player.controller.GetSpeed());
        gm.ActivateCheat(4); Assert.Equal(200, Shooter.Guns[0].gunDamage);
        gm.ActivateCheat(4); Assert.Equal(20, Shooter.Guns[0].gunDamage);
        gm.ActivateCheat(5); Assert.All(AIManager.Instance.alivePeople, p => Assert.Equal(3f, p.localScale.y));
        gm.ActivateCheat(6); Assert.All(AIManager.Instance.alivePeople, p => Assert.Equal(0.4f, p.localScale.y));
        gm.ActivateCheat(6); Assert.Equal(1f, AIManager.Instance.alivePeople[0].GetComponent<AudioSource>().pitch);
        gm.ActivateCheat(7); Wait(0.1f); Assert.True(Go("GarageCar18(Clone)"));
        gm.ActivateCheat(8); Assert.Equal(5, gm.wantedLevel); Assert.Equal(10, AIManager.Instance.AlivePolice);
        gm.ActivateCheat(9); Assert.True(gm.UnlimitedNos);
        gm.ActivateCheat(9); Assert.False(gm.UnlimitedNos);
    }

    [Fact]
    public void Selfie_camera_switches_zooms_captures_shares_and_views()
    {
        ToGame();
        Run("send Phone OpenSelfieCamera true");
        Assert.True(Go("SelfieDude").activeSelf && Go("SelfieCam").activeSelf && UI.selfieUi.activeSelf && !UI.Hud.activeSelf);
        Assert.Equal(-1f, Player.controller.inverseDirection);
        Assert.Equal(180f, Player.selfieCam.transform.localEulerAngles.y);
        Run("send Phone SwitchCameraMode");
        Assert.Equal(1f, Player.controller.inverseDirection);
        Run("set camSLider Slider.value 1");
        Assert.Equal(30f, Player.selfieCam.fieldOfView);
        Run("axis Vertical 1", "wait 0.1");
        Assert.Equal(1f, Get<Animator>("SelfieDude").GetFloat("walk"));

        Run("send Phone CapturePhoto");
        Assert.True(UI.logo.activeSelf && !UI.selfieUi.activeSelf);
        Wait(0.2f);
        Assert.True(UI.selfieUi.activeSelf && !UI.logo.activeSelf);
        Assert.True(File.Exists(Get<ShareImage>("Phone").lastCapture));
        Run("send Phone SharePhoto");
        Assert.True(Printed("Share " + Get<ShareImage>("Phone").lastCapture));
        Run("send Phone ShowShareScreen true");
        Assert.True(Go("viewPic").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Run("send Phone ShowShareScreen false", "send Phone OpenSelfieCamera false");
        Assert.False(Go("SelfieDude").activeSelf || UI.selfieUi.activeSelf);
        Assert.Equal(9f, Player.controller.GetSpeed());
        Run("wait 0.5");
        Assert.True(Player.transform.position.z > 3);
    }

    [Fact]
    public void Map_opens_paused_zooms_places_and_removes_a_marker()
    {
        ToGame();
        Place(100, 200);
        Run("set Managers FxManager.MyTime 13.5");
        Run("send Canvas OpenMap true");
        Assert.True(UI.Map.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(100 * 0.428f, UI.mapPlayerPos.anchoredPosition.x, 2);
        Assert.Equal(-100 * 1.285f, UI.miniMap.anchoredPosition.x, 2);
        Assert.True(Printed("[dateTxt] 13:30"));
        Run("set mapZSlider Slider.value 2");
        Assert.Equal(2f, UI.mapImage.localScale.x);
        Run("send Canvas LocatePlayerOnMap");
        Assert.Equal(8f, UI.mapImage.localScale.x);

        Run("mouse down 42.8 85.6", "send MapImage OnPointerDown", "mouse up 42.8 85.6", "send MapImage OnPointerUp");
        Assert.True(UI.marker.gameObject.activeSelf && GameManager.Instance.ShowMarker);
        Assert.Equal(new Vector3(100, 0, 200), GameManager.Instance.worldMarker.position);
        Run("key Escape");
        Assert.False(UI.Map.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Wait(0.1f);
        Assert.True(Go("WorldArrow").activeSelf);
        Run("send Canvas RemoveMarker");
        Assert.False(Go("WorldArrow").activeSelf || Go("WorldMarker").activeSelf || UI.marker.gameObject.activeSelf);

        GameManager.Instance.ActivateMarker(true);
        Place(60, -60);
        Wait(0.1f);
        Assert.False(GameManager.Instance.ShowMarker);
    }

    [Fact]
    public void Slow_motion_toggles_drains_its_timer_and_ends_when_empty()
    {
        ToGame();
        var look = Get<Look>("MainCamera");
        float sensitivity = look.sensitivity;
        Run("key Tab");
        Assert.Equal(0.3f, Time.timeScale, 3);
        Assert.Equal(sensitivity * 0.5f / 0.3f, look.sensitivity, 2);
        Assert.True(UI.slowMoTxt.activeSelf);
        Assert.Equal(Color.yellow, UI.SlowMoBTN.color);
        Assert.True(FxManager.Instance.myMixer.GetFloat("MyPitch", out float pitch) && pitch == 0.7f);
        Wait(10);
        Assert.InRange(UI.slowMoSlider.fillAmount, 0.1f, 0.9f);
        Wait(15);
        Assert.False(FxManager.Instance.IsSlowMo);
        Assert.Equal(sensitivity, look.sensitivity);
        Assert.Equal(1f, Time.timeScale);
        float empty = UI.slowMoSlider.fillAmount;
        Wait(2);
        Assert.True(UI.slowMoSlider.fillAmount > empty);
        Run("send Managers SloMoButton");
        Assert.True(FxManager.Instance.IsSlowMo);
        Run("send Managers SloMoButton");
        Assert.False(FxManager.Instance.IsSlowMo);
    }

    [Fact]
    public void Pause_blurs_and_shows_ads_resume_and_back_to_the_menu()
    {
        ToGame();
        Run("key Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UI.GetComponent<Animator>().GetBool("Pause") && Get<Animator>("Player").GetBool("ShowFx"));
        Assert.True(Printed("AMenu.showRateCenter 1") && Printed("AMenu.rateShowCenter 54"));
        Run("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(UI.GetComponent<Animator>().GetBool("Pause") || Get<Animator>("Player").GetBool("ShowFx"));
        Run("key Tab", "key Escape", "key Escape");
        Assert.Equal(0.3f, Time.timeScale, 3);
        Run("send Canvas PauseGame", "send Canvas GoToMenu");
        Wait(2.1f);
        Assert.True(Go("MenuCanvas").activeSelf);
    }

    [Fact]
    public void Tutorial_pages_stunt_help_and_panels()
    {
        ToGame();
        Run("send Canvas NavTutorial 1");
        Assert.True(UI.tutPages[1].activeSelf && !UI.tutPages[0].activeSelf);
        Run("send Canvas NavTutorial 1", "send Canvas NavTutorial 1");
        Assert.True(UI.tutPages[2].activeSelf);
        Run("send Canvas NavTutorial -1", "send Canvas NavTutorial -1", "send Canvas NavTutorial -1");
        Assert.True(UI.tutPages[0].activeSelf);
        Assert.False(UI.Tutorial.activeSelf);
        UI.Tutorial.SetActive(true);
        Run("send Canvas ShowTutorial true");
        Assert.False(UI.Tutorial.activeSelf);
    }
}
