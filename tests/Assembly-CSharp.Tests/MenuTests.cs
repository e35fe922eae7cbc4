using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void Boot_keeps_its_object_and_loads_the_menu_after_d_seconds()
    {
        var boot = Go("DDOL");
        Wait(0.9f);
        Assert.False(SceneManager.GetSceneByName("Menu").isLoaded);
        Wait(0.3f);
        Assert.True(SceneManager.GetSceneByName("Menu").isLoaded);
        Assert.True(boot && ProgressManager.Instance.gameObject == boot && Loader.Instance && AdManager.Instance);
    }

    [Fact]
    public void Menu_start_shows_the_saved_settings_and_one_background()
    {
        PlayerPrefs.SetInt(MyPlayerPrefs.Shadow, 0);
        PlayerPrefs.SetInt(MyPlayerPrefs.FPS, 1);
        PlayerPrefs.SetInt(MyPlayerPrefs.SMK, 0);
        PlayerPrefs.SetInt(MyPlayerPrefs.Resolution, 1);
        PlayerPrefs.SetFloat(MyPlayerPrefs.Sensitivity, 20);
        PlayerPrefs.SetInt(MyPlayerPrefs.Quality, 1);
        Loader.Instance.IsLoading = true;
        ToMenu();
        var menu = Get<MenuUI>("MenuCanvas");
        Assert.False(menu.shadowTGL.isOn);
        Assert.True(menu.fpsToggle.isOn);
        Assert.False(menu.SMKToggle.isOn);
        Assert.Equal(1, menu.ResSlider.value);
        Assert.Equal(20, menu.senSlider.value);
        Assert.Equal(1, ProgressManager.Instance.qualityLevel);
        Assert.Equal(960, Screen.width);
        Assert.Single(menu.backs, b => b.activeSelf);
        Assert.Single(menu.peeps, b => b.activeSelf);
        Assert.False(Loader.Instance.IsLoading);
    }

    [Fact]
    public void Settings_are_saved_and_read_back_at_the_next_menu_start()
    {
        ToMenu();
        var menu = Get<MenuUI>("MenuCanvas");
        Run("set shadowTGL Toggle.isOn false", "set fpsToggle Toggle.isOn true", "set SMKToggle Toggle.isOn false",
            "set ResSlider Slider.value 0", "set senSlider Slider.value 5", "send MenuCanvas SetQuality 3", "send MenuCanvas ShowSettings false");
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        Assert.Equal(3f, ProgressManager.Instance.drawDistanceMultiplyer);
        Assert.Equal(5f, ProgressManager.Instance.sensitivity);
        Assert.Equal(1920, Screen.width);

        SceneManager.LoadScene(1);
        Wait(0.1f);
        menu = Get<MenuUI>("MenuCanvas");
        Assert.Equal(3, PlayerPrefs.GetInt(MyPlayerPrefs.Quality));
        Assert.False(menu.shadowTGL.isOn);
        Assert.True(menu.fpsToggle.isOn && ProgressManager.Instance.ShowFps);
        Assert.False(menu.SMKToggle.isOn || ProgressManager.Instance.SMKs);
        Assert.Equal(0, menu.ResSlider.value);
        Assert.Equal(5, menu.senSlider.value);
    }

    [Fact]
    public void Settings_panel_does_nothing_while_loading()
    {
        ToMenu();
        var menu = Get<MenuUI>("MenuCanvas");
        Loader.Instance.IsLoading = true;
        Run("set senSlider Slider.value 3");
        Run("send MenuCanvas ShowSettings true", "send MenuCanvas ShowSettings false");
        Assert.False(menu.GetComponent<Animator>().GetBool("ShowSettings"));
        Assert.NotEqual(3f, ProgressManager.Instance.sensitivity);
        Loader.Instance.IsLoading = false;
        Run("send MenuCanvas ShowSettings true");
        Assert.True(menu.GetComponent<Animator>().GetBool("ShowSettings"));
    }

    [Fact]
    public void Play_shows_the_loading_scene_then_the_game()
    {
        ToMenu();
        Run("send MenuCanvas Play");
        Wait(1.1f);
        Assert.True(SceneManager.GetSceneByName("Loading").isLoaded);
        Assert.True(Loader.Instance.IsLoading);
        Wait(1.1f);
        Assert.True(SceneManager.GetSceneByName("Game").isLoaded);
        Assert.False(SceneManager.GetSceneByName("Loading").isLoaded);
        Assert.False(Loader.Instance.IsLoading);
        Assert.NotNull(GameManager.Instance.player);
    }

    [Fact]
    public void Character_screen_opens_by_its_button_and_closes_by_escape()
    {
        ToMenu();
        Run("send MenuCanvas OpenCharSelectionMenu");
        Assert.True(Go("CharacterScreen").activeSelf);
        Run("key Escape");
        Assert.False(Go("CharacterScreen").activeSelf);
    }

    [Fact]
    public void Exit_and_the_four_links()
    {
        ToMenu();
        Loader.Instance.IsLoading = true;
        Run("send MenuCanvas Exit");
        Assert.False(Application.quitting);
        Loader.Instance.IsLoading = false;
        Run("send MenuCanvas OpenTwitter", "send MenuCanvas OpenYT", "send MenuCanvas OpenInstagram", "send MenuCanvas OpenPrivacy");
        Assert.Equal(4, Out.ToString().Split('\n').Count(l => l.StartsWith("OpenURL https://")));

        Host.Reset();
        System.Console.SetIn(new System.IO.StringReader("wait 1.2\nsend MenuCanvas Exit\nsend MenuCanvas OpenYT\n"));
        Program.Main();
        Assert.True(Application.quitting);
        Assert.Equal(4, Out.ToString().Split('\n').Count(l => l.StartsWith("OpenURL https://")));
    }
}
