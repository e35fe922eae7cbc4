using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void Game_start_spawns_people_counts_the_session_and_shows_news_money_prices()
    {
        Run("remote news Big sale$Today");
        PlayerPrefs.SetInt(MyPlayerPrefs.FPS, 1);
        ToMenu();
        Run("send MenuCanvas Play");
        Wait(3f);
        Assert.Equal(15, AIManager.Instance.alivePeople.Count);
        Assert.True(Printed("[newsText] Big sale\nToday"));
        Assert.True(Printed("[moneyText] 100$"));
        Assert.True(Printed("[shopPriceTxts4] N/A"));
        Assert.Equal(1, PlayerPrefs.GetInt(MyPlayerPrefs.SessionCount));
        Assert.False(Loader.Instance.IsLoading);
        Assert.True(UI.fps.gameObject.activeSelf && UI.fps.text != "");
        Assert.Same(Go("Player").GetComponent<PlayerController>(), Player);
    }

    [Fact]
    public void Joystick_walks_touch_turns_falling_hurts_and_health_heals()
    {
        ToGame();
        Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.InRange(Player.transform.position.z, 8.5f, 9.5f);

        Run("mouse down 1500 500", "wait 0.1", "mouse drag 1700 500", "wait 0.1", "mouse drag 1900 500", "wait 0.1", "mouse up 1900 500", "wait 0.5");
        Assert.InRange(Player.transform.eulerAngles.y, 1f, 179f);

        Place(0, 0, 20);
        Wait(3);
        Assert.InRange(Player.health, 80, 90);
        Assert.Equal(Player.health / 100f, UI.healthBarImg.fillAmount);
        int fallen = Player.health;
        Wait(16);
        Assert.Equal(fallen + 6, Player.health);
    }

    [Fact]
    public void No_fall_damage_in_low_gravity()
    {
        ToGame();
        GameManager.Instance.ActivateCheat(0);
        Place(0, 0, 20);
        Wait(6);
        Assert.Equal(100, Player.health);
    }

    [Fact]
    public void Shooting_a_person_hurts_blinks_kicks_the_view_and_counts_bullets()
    {
        ToGame();
        Select("Pistol");
        var man = Person(0, 10);
        Fire();
        Assert.Equal(80, man.health);
        Assert.True(Printed("[bulletCountText] 9/30"));
        Assert.True(UI.GetComponent<Animator>().GetBool("CrossHit"));
        Assert.True(Camera.main.fieldOfView < 60);
        Wait(1);
        Assert.InRange(Camera.main.fieldOfView, 59.5f, 60f);
    }

    [Fact]
    public void A_head_shot_does_double_damage_and_a_head_shot_kill_says_so()
    {
        ToGame();
        Select("Pistol");
        var man = Person(0, 10);
        Run("mouse down 1500 500", "wait 0.1", "mouse drag 1500 514", "wait 0.5", "mouse up 1500 514");
        Fire();
        Assert.Equal(60, man.health);
        Person(0, 10).health = 20;
        Fire();
        Assert.Equal("爆头", UI.actionText.text);
    }

    [Fact]
    public void Bullet_marks_on_walls_are_pooled()
    {
        ToGame();
        Select("Pistol");
        Shooter.CurrentGun.ammo = 100;
        Fire(4);
        Assert.Equal(10, GameManager.Instance.bulletDecals.Count);
        Assert.All(GameManager.Instance.bulletDecals, d => Assert.Equal(29.5f, d.transform.position.z, 2));
        Assert.Same(Go("Wall").transform, GameManager.Instance.bulletDecals[0].transform.parent);
    }

    [Fact]
    public void Shots_push_loose_objects_deflate_wheels_play_music_and_switch_lights()
    {
        ToGame();
        Select("Pistol");
        Place(-45, 0);
        Fire();
        Assert.True(Go("Crate").transform.position.z > 6);
        var barrel = new GameObject("Barrel").AddComponent<Rigidbody>();
        var side = new GameObject("BarrelSide") { tag = "Phzx" };
        side.transform.parent = barrel.transform;
        side.AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
        barrel.transform.position = new Vector3(-45, 0, 5);
        Fire();
        Assert.True(barrel.transform.position.z > 6);

        var car = Go("Car").transform;
        Place(car.position.x - 1.3f, car.position.z - 8);
        Fire();
        Assert.True(car.GetComponentInChildren<Wheel>().deflated);

        Place(-35, 0);
        Fire();
        Assert.True(FxManager.Instance.musicPs.isPlaying);
        Place(-40, 0);
        Fire();
        Assert.False(Go("Lamp").activeSelf);
    }

    [Fact]
    public void Reload_when_empty_only_with_ammo()
    {
        ToGame();
        Select("Pistol");
        var gun = Shooter.CurrentGun;
        gun.loadedBullets = 0; gun.ammo = 4;
        Fire();
        Wait(2);
        Assert.Equal(4, gun.loadedBullets);
        Assert.Equal(0, gun.ammo);
        gun.loadedBullets = 0;
        Fire();
        Wait(2);
        Assert.Equal(0, gun.loadedBullets);
        Assert.False(gun.IsInvoking("LoadMagazine"));
    }

    [Fact]
    public void Switching_weapons_skips_locked_ones_both_ways()
    {
        ToGame();
        Run("send Canvas ChangeWeapon true", "send Canvas ChangeWeapon true");
        Assert.Equal("Grenade", Shooter.CurrentGun.name);
        Assert.True(Go("GrenadeIcon").activeSelf && !Go("PistolIcon").activeSelf);
        Run("send Canvas ChangeWeapon false");
        Assert.Equal("Pistol", Shooter.CurrentGun.name);
        Run("send Canvas ChangeWeapon false", "send Canvas ChangeWeapon false");
        Assert.Equal("RocketLauncher", Shooter.CurrentGun.name);
        Assert.False(Go("Rifle").activeSelf);
    }

    [Fact]
    public void Slap_hurts_a_person_pushes_a_body_and_the_grab_button_shows_only_with_the_hand()
    {
        ToGame();
        var man = Person(0, 1.5f);
        Fire();
        Assert.Equal(80, man.health);
        man.Die(Vector3.zero, false, false);
        var body = man.bodies[0];
        body.isKinematic = false;
        body.transform.position = new Vector3(0, 1.6f, 2);
        Fire();
        Assert.True(body.velocity.z > 50);

        Place(-45, 0);
        Wait(0.2f);
        Assert.True(UI.grabBtn.activeSelf);
        Select("Pistol");
        Wait(0.2f);
        Assert.False(UI.grabBtn.activeSelf);
    }

    [Fact]
    public void A_grenade_explodes_after_its_delay_and_hurts_all_around()
    {
        ToGame();
        Select("Grenade");
        var man = Person(3, 8);
        man.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = false;
        var crate = Go("Crate");
        crate.transform.position = new Vector3(-3, 0, 8);
        crate.AddComponent<Rigidbody>();
        Go("FenceRoot").transform.position = new Vector3(0, 0, 12);
        Go("Tree").transform.position = new Vector3(3, 0, 12);
        var car = Go("Car");
        car.transform.position = new Vector3(6, 0, 6);
        Fire();
        Assert.Equal(7f, man.runSpeed);
        Assert.Equal(man.runSpeed, man.GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        Assert.Single(GameManager.Instance.activeGrenades);
        Assert.Equal("2", UI.bulletCountText.text);
        GameManager.Instance.activeGrenades[0].GetComponent<Rigidbody>().velocity = Vector3.zero;
        GameManager.Instance.activeGrenades[0].position = new Vector3(0, 0, 8);
        Person(3, 8);
        Wait(2.6f);
        Assert.True(man.health < 1);
        Assert.True(Player.health < 100);
        Assert.False(Go("FenceRoot").activeSelf);
        Assert.False(Go("Tree").activeSelf);
        Assert.True(crate.GetComponent<Rigidbody>().velocity.magnitude > 5);
        Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude > 5);
        Assert.Empty(GameManager.Instance.activeGrenades);
        Wait(62);
        Assert.True(Go("FenceRoot").activeSelf && Go("Tree").activeSelf);
    }

    [Fact]
    public void Snowballs_are_pooled_and_removed_after_five_seconds()
    {
        ToGame();
        Select("SnowBall");
        for (int i = 0; i < 11; i++) Fire();
        Assert.Equal(10, GameManager.Instance.snowBalls.Count);
        Assert.All(GameManager.Instance.snowBalls, b => Assert.True(b.activeSelf));
        Wait(5);
        Assert.Equal(1, GameManager.Instance.snowBalls.Count(b => !b.activeSelf));
    }

    [Fact]
    public void A_rocket_flies_explodes_where_it_meets_something_and_the_launcher_reloads()
    {
        ToGame();
        Select("RocketLauncher");
        var man = Person(0, 28);
        Run("send FireButton OnPointerDown", "send FireButton OnPointerUp");
        Assert.True(Go("Rocket").activeSelf);
        Assert.False(Go("FakeRocket").activeSelf);
        Wait(0.3f);
        Assert.True(Go("Rocket").transform.position.z > 5);
        Wait(1);
        Assert.False(Go("Rocket").activeSelf);
        Assert.True(man.health < 1);
        Wait(2);
        Assert.True(Go("FakeRocket").activeSelf);
        Assert.Equal("1/3", UI.bulletCountText.text);
    }
}
