using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests : Game
{
    [Fact]
    public void Enter_drive_and_exit_a_car()
    {
        ToGame();
        var car = Get<MobileInputGet>("Car");
        var door = car.GetComponentsInChildren<Collider>().First(c => c.tag == "CDoor").transform.position;
        Place(door.x, door.z);
        Wait(0.1f);
        Assert.True(UI.driveButton.activeSelf);
        Run("key F");
        Assert.True(GameManager.Instance.InTheCar && car.enabled);
        Assert.False(Go("Player").activeSelf);
        Assert.True(Go("CarCamera").activeSelf && UI.CarControls.activeSelf && !UI.FPSControls.activeSelf);
        Assert.True(UI.nosButton.activeSelf && UI.driftBtn.activeSelf && !UI.carJumpBtn.activeSelf);
        Assert.True(car.driver.activeSelf);

        Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        Assert.True(car.transform.position.z > 10);
        Wait(0.5f);
        Assert.Equal(car.transform.position, Player.transform.position);
        Assert.Equal(Camera.main, Go("CarCamera").GetComponent<Camera>());

        Run("key F");
        Assert.False(GameManager.Instance.InTheCar || car.enabled || Go("CarCamera").activeSelf);
        Assert.True(Go("Player").activeSelf && UI.FPSControls.activeSelf);
        Assert.Equal(car.transform.position.x - 2, Player.transform.position.x, 2);
        Assert.Equal(1.5f, Player.transform.position.y, 2);
    }

    [Fact]
    public void In_the_car_reset_jump_look_back_camera_angle_and_nos_forever()
    {
        ToGame();
        GameManager.Instance.ActivateCheat(9);
        EnterCar("DriftCar");
        var car = GameManager.Instance.carToDrive;
        Assert.True(UI.carJumpBtn.activeSelf && !UI.driftBtn.activeSelf);
        Assert.Equal(1f, car.GetComponentInChildren<GasMotor>().boost);
        Wait(29.5f);
        Assert.False(UI.carResetBtn.activeSelf);
        Wait(0.6f);
        Assert.True(UI.carResetBtn.activeSelf);
        Run("send Canvas ResetCar");
        Assert.False(UI.carResetBtn.activeSelf);
        Assert.True(car.transform.position.y > 4);
        Wait(3);
        Run("send Canvas MakeCarJump");
        Assert.True(car.GetComponent<Rigidbody>().velocity.y > 5);
        Run("send Canvas LookBack true", "key C");
        Assert.True(Get<BasicCameraInput>("CarCamera").lookBack);
        Assert.Equal(1, Get<BasicCameraInput>("CarCamera").cameraAngle);
    }

    [Fact]
    public void A_hover_car_shows_the_height_slider_that_sets_its_hover_height()
    {
        ToGame();
        EnterCar("HoverCar");
        Assert.True(UI.heightSlider.activeSelf);
        Assert.Equal(5, UI.hoverSlider.maxValue);
        Run("set heightSlider Slider.value 3");
        Assert.All(Go("HoverCar").GetComponentsInChildren<HoverWheel>(), w => Assert.Equal(3f, w.hoverDistance));
        Run("send Canvas EnterExitCar");
        Assert.False(UI.heightSlider.activeSelf);
    }

    [Fact]
    public void Stunt_mode_helps_the_first_time_shows_the_stunt_and_pays_the_score()
    {
        ToGame();
        EnterCar("Car");
        Run("send Canvas ActivateStuntMode");
        Assert.Same(UI.stuntOn, UI.stuntImg.sprite);
        Assert.True(UI.stuntHelp.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Run("send Canvas HideStuntHelp");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<StuntDetect>("Car").enabled);

        var car = GameManager.Instance.carToDrive;
        car.GetComponent<Rigidbody>().velocity = Vector3.up * 15;
        Wait(1);
        Assert.StartsWith("Air Time", UI.stuntTxt.text);
        Wait(3);
        Assert.True(Bank.Instance.MyMoney > 100);
        Assert.StartsWith("得分: ", UI.stuntScoreText.text);

        Run("send Canvas ActivateStuntMode");
        Assert.Same(UI.stuntOff, UI.stuntImg.sprite);
        Assert.False(UI.stuntHelp.activeSelf);
        Run("send Canvas ActivateStuntMode");
        Assert.False(UI.stuntHelp.activeSelf);
    }

    [Fact]
    public void Enter_and_exit_the_helicopter()
    {
        ToGame();
        EnterCar("Helicopter");
        Assert.Equal(VehicleType.Helicopter, UI.vType);
        Assert.True(Get<HeliController>("Helicopter").EnableControls);
        Assert.True(Go("HeliCam").activeSelf && UI.HeliControls.activeSelf && !Go("Player").activeSelf);
        Go("Helicopter").transform.position += Vector3.forward * 20;
        Wait(0.1f);
        Assert.Equal(Go("Helicopter").transform.position, Player.transform.position);
        Run("send Canvas EnterExitCar");
        Assert.False(Get<HeliController>("Helicopter").EnableControls || Go("HeliCam").activeSelf);
        Assert.True(Go("Player").activeSelf);
    }

    [Fact]
    public void Traffic_spawns_by_chance_and_drives_from_target_to_target()
    {
        ToMenu();
        Random.InitState(1);
        Run("send MenuCanvas Play");
        Wait(2.2f);
        var spawned = Go("FollowCar(Clone)");
        Assert.Same(Go("SpawnerTarget").transform, spawned.GetComponent<FollowAI>().target);
        Assert.Contains(AIManager.Instance.aiCars, t => t == spawned.transform);
        Assert.DoesNotContain(Host.Objects, o => o.name == "CarSpawner");
        var traffic = Go("TrafficCar");
        Assert.Equal(AIManager.Instance.carTargets[0].position.x, traffic.GetComponent<UnityEngine.AI.NavMeshAgent>().destination.x);
        var agent = traffic.GetComponent<UnityEngine.AI.NavMeshAgent>();
        for (int i = 0; i < 20 && agent.destination.x != 80; i++) Wait(0.5f);
        Assert.Equal(AIManager.Instance.carTargets[1].position, agent.destination);
    }
}
