using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : Game
{
    [Fact]
    public void Basketball_near_play_swipe_dunk_countdown_reward_and_back()
    {
        ToGame();
        Place(-80, 30);
        GameManager.Instance.wantedLevel = 1;
        Wait(2.1f);
        Assert.True(UI.wanted_msg.activeSelf && !UI.PlayMG_Btn.activeSelf);
        GameManager.Instance.wantedLevel = 0;
        Wait(1.1f);
        Assert.True(UI.PlayMG_Btn.activeSelf && !UI.wanted_msg.activeSelf);
        Run("send Canvas StartMiniGame true");
        Assert.True(Go("BasketballGame").activeSelf && !Go("Player").activeSelf);
        Assert.Equal(0f, UI.GetComponent<CanvasGroup>().alpha);

        var bb = Get<BasketBaller>("BasketBaller");
        Run("send BasketBaller StartGame", "wait 1.05");
        Assert.Equal("49秒", bb.countTxt.text);
        Run("mouse down 900 100", "mouse up 900 100", "wait 0.03");
        Assert.True(bb.CanThrow);
        Run("mouse down 900 100", "wait 0.3", "mouse drag 900 400", "wait 0.1", "mouse up 900 800", "wait 0.1");
        Assert.True(Get<Animator>("BasketBaller").GetBool("Throw"));
        Run("send BasketBaller ShootBall", "wait 1.3");
        Assert.Equal("1", bb.scoreTxt.text);
        Assert.Equal("51秒", bb.countTxt.text);
        Run("wait 2", "mouse down 900 100", "wait 0.1", "mouse up 900 300", "wait 0.1", "send BasketBaller ShootBall", "wait 1.3");
        Assert.Equal("1", bb.scoreTxt.text);

        Wait(52);
        Assert.Equal(115, Bank.Instance.MyMoney);
        Wait(5);
        Assert.Equal("15", bb.rewardTxt.text);
        Assert.False(Go("BasketballGame").activeSelf);
        Assert.True(Go("Player").activeSelf);
        Assert.Equal(1f, UI.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void Golf_stroke_hits_the_ball_and_the_camera_follows()
    {
        ToGame();
        Place(-80, 70);
        Wait(2.1f);
        Run("send Canvas StartMiniGame true", "key Space");
        Assert.True(Get<Animator>("Golfer").GetBool("Chip"));
        Run("send Golfer HitBall", "wait 0.5");
        var ball = Go("GolfBall").transform;
        Assert.True(Get<Rigidbody>("GolfBall").velocity.magnitude > 1 || ball.localPosition.z > 1.5f);
        Assert.Equal(ball.position.z - 5, Go("GolfCam").transform.position.z, 2);
    }

    [Fact]
    public void Doors_grab_drop_throw_and_the_cassette_in_the_tv()
    {
        ToGame();
        Place(-30, 0);
        Wait(0.2f);
        Assert.True(UI.doorBtn.activeSelf);
        Run("send Canvas OpenDoor", "wait 1");
        Assert.Equal(150f, Go("HouseDoor").transform.localEulerAngles.y, 0);

        Place(-45, 0);
        Wait(0.2f);
        Run("key F");
        Assert.True(Player.gb.IsGrabbing);
        Run("axis Vertical -1", "wait 0.5", "axis Vertical 0", "wait 1");
        Assert.Equal(Go("GrabBody").transform.position, Go("Crate").transform.position);
        Fire();
        Run("key F", "wait 0.3");
        Assert.False(Player.gb.IsGrabbing);
        Assert.Null(Go("Crate").GetComponent<SpringJoint>());
        Assert.True(Go("Crate").transform.position.z > Go("GrabBody").transform.position.z + 3);
        Assert.Contains(GameManager.Instance.grabRbs, r => r.gameObject == Go("Crate"));
        Place(0, 100);
        Wait(9);
        Assert.Null(Go("Crate").GetComponent<Rigidbody>());

        Go("Cassette").transform.position = Go("TV").transform.position;
        Wait(0.1f);
        Assert.True(Go("TvScreen").activeSelf);
        Assert.True(Printed("Analytics: Cassette Found"));
        Assert.DoesNotContain(Host.Objects, o => o.name == "Cassette");
    }

    [Fact]
    public void Jump_scares_ferris_wheel_spinners_billboards_fly_over_and_night()
    {
        ToGame();
        Run("set Managers FxManager.IsDay false", "send Managers SwitchDay");
        var scare = Go("JumpScare");
        Assert.InRange(scare.transform.position.x, 20, 30);
        Place(scare.transform.position.x, scare.transform.position.z);
        Wait(3.1f);
        Assert.True(Printed("scared"));
        Assert.Same(Player.transform, scare.transform.parent);
        Assert.True(scare.GetComponent<Animator>().GetBool("Scare"));
        Run("key Space");
        Assert.Same(FxManager.Instance.spookyStuff.transform, scare.transform.parent);
        Place(0, 0);

        Run("send Managers RideFerrisWheel true");
        Assert.True(Go("FerrisWheelCam").activeSelf && !Go("Player").activeSelf);
        Run("send Managers RideFerrisWheel false");
        Assert.True(Go("Player").activeSelf);
        Go("Seat0").transform.rotation = Quaternion.Euler(30, 0, 0);
        Wait(0.1f);
        Assert.Equal(Vector3.zero, Go("Seat0").transform.eulerAngles);
        Assert.NotEqual(0f, Go("Spinner").transform.eulerAngles.y);
        Place(30, -45);
        Wait(0.2f);
        Assert.InRange(Go("Billboard").transform.eulerAngles.y, 89, 91);

        Wait(120);
        Assert.True(Printed("65656565656556"));
        Assert.True(Get<AudioManager>("Managers").nightAmb.volume > 0.09f);
        Assert.True(Printed("[dateTxt]"));
    }

    [Fact]
    public void The_helicopter_flies_over_for_a_minute()
    {
        ToGame();
        Wait(60);
        var heli = Go("FlyOverHeli").transform;
        Assert.True(heli.gameObject.activeSelf);
        Vector3 at = heli.position;
        Wait(1);
        Assert.True(Vector3.Distance(at, heli.position) > 20);
    }

    [Fact]
    public void People_and_cars_are_streamed_by_distance_and_view()
    {
        ToGame();
        var parked = Go("ParkedCar");
        Assert.True(parked.activeSelf);
        Place(0, -60);
        Wait(0.5f);
        Assert.False(parked.activeSelf);

        Place(50, 50);
        Wait(0.3f);
        Assert.Equal(10, AIManager.Instance.aiPeopleDist);
        Assert.All(AIManager.Instance.alivePeople, p => Assert.False(p.gameObject.activeSelf));
        Assert.False(Go("TrafficCar").activeSelf);
        Place(0, 0);
        Wait(0.3f);
        Assert.Equal(150, AIManager.Instance.aiPeopleDist);
        Assert.All(AIManager.Instance.alivePeople, p => Assert.True(p.gameObject.activeSelf));

        var man = Person(0, 10);
        Wait(0.1f);
        Assert.True(man.rig.activeSelf);
        Place(0, 20);
        Wait(0.1f);
        Assert.False(man.rig.activeSelf);
        Assert.False(man.GetComponent<Animator>().enabled);

        Assert.False(SceneManager.GetSceneByName("Interior").isLoaded);
        Place(-90, -90);
        Wait(1.1f);
        Assert.True(SceneManager.GetSceneByName("Interior").isLoaded && Go("InteriorRoom").activeInHierarchy);
        Place(0, 0);
        Wait(1.1f);
        Assert.False(SceneManager.GetSceneByName("Interior").isLoaded);
    }

    [Fact]
    public void Small_parts_plane_ragdoll_thud_sprinkler_car_cam_ik()
    {
        ToGame();
        Run("send AirPlane PlaySound");
        Assert.True(Get<AudioSource>("AirPlane").isPlaying);
        Assert.False(FxManager.Instance.dustPs.isPlaying);
        Run("send Hips OnCollisionEnter Ground");
        Assert.True(FxManager.Instance.dustPs.isPlaying);
        var crate = Go("Crate").AddComponent<Rigidbody>();
        Run("send Sprinkler OnParticleCollision Crate", "wait 0.1");
        Assert.True(crate.velocity.x < 0);
        var lens = Go("CarCamLens").transform;
        Box(-70);
        Wait(0.5f);
        Assert.True(lens.localPosition.z > -4.9f);
        Run("axis Mouse X 1", "wait 0.2");
        Assert.InRange(Go("CarCamRig").transform.eulerAngles.y, 10, 180);
        Run("send Phone OpenSelfieCamera true", "send SelfieDude OnAnimatorIK");
        Assert.True(Printed("ik"));
    }

    static void Box(float z)
    {
        var wall = new GameObject("CarCamWall");
        wall.transform.position = new Vector3(0, 3, z - 3);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.5f);
    }
}
