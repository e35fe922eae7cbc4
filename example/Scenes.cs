// The host's part, as a Unity scene would hold it: no scene files exist, so each scene is built here in code as plain
// placeholder objects (no art) with just the components, names, tags, layers and references that the scripts use.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityStandardAssets.Characters.FirstPerson;

public static class Scenes
{
    public const int PlayerLayer = 8;
    public const int WorldLayers = ~((1 << PlayerLayer) | (1 << 2));

    public static void Register()
    {
        Host.RegisterScene(0, "Boot", Boot);
        Host.RegisterScene(1, "Menu", Menu);
        Host.RegisterScene(2, "Game", Game);
        Host.RegisterScene(3, "Loading", Loading);
        Host.RegisterScene(4, "Interior", Interior);
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static GameObject UI(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false, float cy = 0)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(sx, sy, sz); b.center = new Vector3(0, cy, 0); b.isTrigger = trigger;
        return b;
    }

    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    static ParticleSystem Ps(string name, Transform parent) => Obj(name, parent).AddComponent<ParticleSystem>();

    static readonly Type[] Fillable = { typeof(Text), typeof(Image), typeof(Slider), typeof(Toggle), typeof(InputField), typeof(RectTransform),
        typeof(GameObject), typeof(Transform), typeof(AudioClip), typeof(AudioSource), typeof(ParticleSystem), typeof(Material), typeof(Texture),
        typeof(Sprite), typeof(AudioMixer) };

    /// <summary>Gives every empty public field of the kinds above a placeholder named after the field, under the component.</summary>
    static void Fill(Component c, params string[] inactive)
    {
        foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (!Fillable.Contains(t)) continue;
            object v = f.GetValue(c);
            if (f.FieldType.IsArray)
            {
                if (v != null && ((Array)v).Length > 0) continue;
                int n = t == typeof(Text) ? 5 : 3;
                var arr = Array.CreateInstance(t, n);
                for (int i = 0; i < n; i++) arr.SetValue(Make(t, f.Name + i, c.transform, false), i);
                f.SetValue(c, arr);
            }
            else if (v == null) f.SetValue(c, Make(t, f.Name, c.transform, !inactive.Contains(f.Name)));
        }
    }

    static object Make(Type t, string name, Transform parent, bool active)
    {
        if (t == typeof(AudioClip)) return Clip(name);
        if (t == typeof(Material)) return new Material(name);
        if (t == typeof(Texture)) return new Texture();
        if (t == typeof(Sprite)) return new Sprite();
        if (t == typeof(AudioMixer)) return new AudioMixer();
        var go = UI(name, parent, active);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform) || t == typeof(RectTransform)) return go.transform;
        return go.AddComponent(t);
    }

    // ---- scene 0: boot ----
    static void Boot()
    {
        var go = Obj("DDOL");
        go.AddComponent<ProgressManager>();
        go.AddComponent<AdManager>();
        go.AddComponent<Loader>();
        go.AddComponent<DDOL>();
    }

    // ---- scene 1: menu ----
    static void Menu()
    {
        var canvas = UI("MenuCanvas", null);
        canvas.AddComponent<Animator>();
        var menu = canvas.AddComponent<MenuUI>();
        menu.ResSlider = UI("ResSlider", canvas.transform).AddComponent<Slider>();
        menu.ResSlider.maxValue = 2;
        menu.senSlider = UI("senSlider", canvas.transform).AddComponent<Slider>();
        menu.senSlider.maxValue = 25;
        Fill(menu, "CharacterScreen");
        menu.shadowTGL.onValueChanged.AddListener(on => menu.SetShadows());
        menu.fpsToggle.onValueChanged.AddListener(on => menu.SetFPS());
        menu.SMKToggle.onValueChanged.AddListener(on => menu.SetSlowMoKills());
    }

    // ---- scene 3: loading ----
    static void Loading()
    {
        var canvas = UI("LoadingCanvas", null);
        UI("LoadingText", canvas.transform).AddComponent<Text>().text = "Loading...";
    }

    // ---- scene 4: additive interior, loaded by distance ----
    static void Interior()
    {
        Box(Obj("InteriorRoom", null, -100, 1.5f, -100), 10, 3, 10);
    }

    // ---- scene 2: the game ----
    static void Game()
    {
        var prefabs = Obj("Prefabs", null, 0, 0, 0, "Untagged", false).transform;
        Box(Obj("Ground", null, 0, -0.5f), 2000, 1, 2000);
        Box(Obj("Wall", null, 0, 2, 30), 20, 4, 1);

        // player, camera, weapons
        var player = Obj("Player", null, 0, 0, 0, "Player");
        player.layer = PlayerLayer;
        var cc = player.AddComponent<CharacterController>();
        cc.center = new Vector3(0, 1, 0);
        player.AddComponent<FirstPersonController>();
        player.AddComponent<Animator>();
        var pc = player.AddComponent<PlayerController>();

        var camGo = Obj("MainCamera", player.transform, 0, 1.6f, 0, "MainCamera");
        camGo.AddComponent<Camera>();
        camGo.AddComponent<AudioSource>();
        camGo.AddComponent<Animator>();
        camGo.AddComponent<Look>();
        var grabber = camGo.AddComponent<Grabber>();
        grabber.grabLayer = WorldLayers;
        var shooter = camGo.AddComponent<Shooter>();
        shooter.layers = WorldLayers;

        var canvas = UI("Canvas", null);
        canvas.AddComponent<Animator>();
        canvas.AddComponent<CanvasGroup>();
        var hud = UI("Hud", canvas.transform);
        var controls = UI("Controls", canvas.transform);
        var fps = UI("FPSControls", controls.transform);
        var fire = UI("FireButton", fps.transform).AddComponent<TouchControls>();
        shooter.Firetouch = fire;

        Weapon Gun(string name, WeaponType type, bool locked, int loaded, int ammo)
        {
            var g = Obj(name, camGo.transform, 0.2f, -0.2f, 0.5f, "Untagged", name == "Slap_Rig").AddComponent<Weapon>();
            g.type = type; g.IsLocked = locked; g.loadedBullets = loaded; g.ammo = ammo; g.magazineSize = Math.Max(1, loaded);
            g.icon = UI(name + "Icon", hud.transform, name == "Slap_Rig");
            g.muzzleFlash = Ps(name + "Muzzle", g.transform);
            g.shotSound = Clip(name + "Shot");
            return g;
        }
        var hand = Gun("Slap_Rig", WeaponType.Hand, false, 1, 0);
        hand.range = 3; hand.timeGap = 0.5f;
        var pistol = Gun("Pistol", WeaponType.Gun, false, 10, 30);
        var rifle = Gun("Rifle", WeaponType.Gun, true, 30, 90);
        rifle.timeGap = 0.1f; rifle.gunDamage = 35;
        var nade = Gun("Grenade", WeaponType.Grenade, false, 1, 3);
        nade.shopAmmo = 3; nade.timeGap = 1; nade.reloadTime = 0.5f;
        nade.fakeNade = Obj("HandGrenade", nade.transform).transform;
        var snow = Gun("SnowBall", WeaponType.Grenade, false, 1, 50);
        snow.shopAmmo = 0; snow.throwPower = 15; snow.timeGap = 0.5f; snow.reloadTime = 0.2f;
        snow.fakeNade = Obj("HandSnowBall", snow.transform).transform;
        var launcher = Gun("RocketLauncher", WeaponType.launcher, false, 1, 4);
        launcher.timeGap = 2; launcher.shopAmmo = 2; launcher.recoil = 6;
        launcher.fakeRocket = Obj("FakeRocket", launcher.transform).transform;
        shooter.Guns = new[] { hand, pistol, rifle, nade, snow, launcher };
        shooter.CurrentGun = hand;

        var rocketSpawn = Obj("RocketSpawn", camGo.transform, 0, 0, 1.5f).transform;
        var rocketGo = Obj("Rocket", null, 0, 0, 0, "Untagged", false);
        rocketGo.AddComponent<Rigidbody>().useGravity = false;
        rocketGo.AddComponent<SphereCollider>().isTrigger = true;
        rocketGo.GetComponent<SphereCollider>().radius = 0.2f;
        rocketGo.AddComponent<Rocket>().rocketSpawn = rocketSpawn;
        shooter.rocket = rocketGo.GetComponent<Rocket>();

        pc.armRig = Obj("ArmRig", camGo.transform).transform;
        var grabBody = Obj("GrabBody", camGo.transform, 0, 0, 2).AddComponent<Rigidbody>();
        grabBody.isKinematic = true;
        pc.grabBody = grabBody;
        var selfieCam = Obj("SelfieCam", camGo.transform, 0, 0, 1, "MainCamera", false);
        pc.selfieCam = selfieCam.AddComponent<Camera>();
        var dude = Obj("SelfieDude", player.transform, 0, 0, 1.5f, "Untagged", false);
        dude.AddComponent<IKHandler>();
        var selfie = dude.AddComponent<Selfie>();
        Fill(selfie);
        pc.selfieDude = dude;
        pc.tpsAnim = dude.GetComponent<Animator>();
        var ragdoll = Obj("PlayerRagdoll", null, 0, 0, 0, "Untagged", false);
        pc.PlayerRoot = ragdoll.AddComponent<Rigidbody>();
        pc.PlayerRagdoll = ragdoll.transform;
        var ragCam = Obj("RagdollCam", ragdoll.transform, 0, 2, -3, "MainCamera");
        ragCam.AddComponent<Camera>();
        pc.ragdollCam = ragCam.transform;

        // cameras for vehicles and rides
        var carCam = Obj("CarCamera", null, 0, 3, -6, "MainCamera", false);
        carCam.AddComponent<Camera>();
        carCam.AddComponent<Animator>();
        var carControl = carCam.AddComponent<CameraControl>();
        var carCamInput = carCam.AddComponent<BasicCameraInput>();
        var heliCam = Obj("HeliCam", null, 0, 10, 0, "MainCamera", false);
        heliCam.AddComponent<Camera>();
        var heliFollow = heliCam.AddComponent<CameraSmoothFollow>();
        var ferrisCam = Obj("FerrisWheelCam", null, 80, 20, -10, "MainCamera", false);
        ferrisCam.AddComponent<Camera>();

        // prefabs
        var man = Person("Man", prefabs, false);
        var popo = Person("Police", prefabs, true);
        var grenade = Obj("GrenadeBomb", prefabs);
        grenade.AddComponent<Rigidbody>();
        grenade.AddComponent<SphereCollider>().radius = 0.1f;
        var snowBall = Obj("SnowBallThrown", prefabs, 0, 0, 0, "Phzx");
        snowBall.AddComponent<Rigidbody>();
        var sc = snowBall.AddComponent<SphereCollider>(); sc.radius = 0.15f; sc.isTrigger = true;
        var cash = Obj("Cash", prefabs, 0, 0, 0, "Money");
        cash.AddComponent<Rigidbody>();
        Box(cash, 0.4f, 0.1f, 0.4f);
        var bulletMark = Obj("BulletMark", prefabs);
        var garageCars = Enumerable.Range(0, 19).Select(i => Car("GarageCar" + i, prefabs, 0, 0, i, i % 3 == 1, i % 3 == 2, false)).ToArray();
        var followCar = Car("FollowCar", prefabs, 0, 0, 0, false, false, true);

        // managers
        var managers = Obj("Managers");
        managers.AddComponent<Animator>();
        var gm = managers.AddComponent<GameManager>();
        var ai = managers.AddComponent<AIManager>();
        var fx = managers.AddComponent<FxManager>();
        var audio = managers.AddComponent<AudioManager>();
        var bank = managers.AddComponent<Bank>();
        var inventory = managers.AddComponent<Inventory>();
        managers.AddComponent<Purchaser>();
        var billboards = managers.AddComponent<BillboardManager>();
        var scenes = managers.AddComponent<MySceneManager>();
        managers.AddComponent<FirstLoad>();

        gm.grenade = grenade; gm.snowBall = snowBall; gm.cash = cash; gm.bulletMark = bulletMark; gm.cullerCube = Obj("CullerCube", prefabs);
        gm.garageCars = garageCars.Select(c => c.gameObject).ToArray();
        gm.O_driftCar = gm.garageCars[1]; gm.O_Lambo = gm.garageCars[3]; gm.O_Rampy = gm.garageCars[4]; gm.O_Buggati = gm.garageCars[5];
        gm.O_Kart = gm.garageCars[6]; gm.O_Quad = gm.garageCars[7]; gm.O_Skate = gm.garageCars[8]; gm.O_MuscleCar = gm.garageCars[9];
        gm.O_Delorean = gm.garageCars[10]; gm.O_Sanchez = gm.garageCars[11]; gm.O_Cycle = gm.garageCars[12]; gm.O_Formula = gm.garageCars[13];
        gm.O_Chair = gm.garageCars[14]; gm.O_Thanos = gm.garageCars[15]; gm.O_Santa = gm.garageCars[16];
        gm.carCam = carControl; gm.carCamInput = carCamInput; gm.heliCam = heliFollow; gm.ferrisWheelCam = ferrisCam;
        gm.worldArrow = Obj("WorldArrow", null, 0, 0, 0, "Untagged", false).transform;
        gm.worldMarker = Obj("WorldMarker", null, 0, 0, 0, "Untagged", false).transform;
        gm.playerArrowOffset = new Vector3(0, 0, 3); gm.carArrowOffset = new Vector3(0, -1, 6);
        gm.scareMask = ~0;
        gm.cheatCodes = new[] { "moon", "tiny", "giant", "flash", "hulk", "bigppl", "smallppl", "bugatti", "wanted", "nitro" };

        ai.man = man; ai.popo = popo;
        ai.manTargets = Enumerable.Range(0, 6).Select(i => Obj("ManTarget" + i, null, -30 + i * 12, 0, -40 - (i % 2) * 10).transform).ToArray();
        ai.carTargets = Enumerable.Range(0, 4).Select(i =>
        {
            var nav = Obj("CarNav" + i, null, 40 + (i % 2) * 40, 1, -40 - (i / 2) * 40, "CarNav");
            Box(nav, 4, 2, 4, true);
            return nav.transform;
        }).ToArray();
        ai.aiCars = new System.Collections.Generic.List<Transform>();

        fx.scale = 0.3f;
        fx.spookyStuff = Obj("SpookyStuff", null, 0, 0, 0, "Untagged", false);
        var scare = Obj("JumpScare", fx.spookyStuff.transform, 0, 0, 0, "Spooky");
        Box(scare, 10, 10, 10, true);
        scare.AddComponent<Animator>();
        scare.AddComponent<JumpScare>().boundXZ = new Vector4(20, 30, -30, -20);
        fx.helicopter = Obj("FlyOverHeli", null, 0, 50, 0, "Untagged", false).transform;
        fx.spinners = new[] { new Spinner { obj = Obj("Spinner", null, 20, 2, 20).transform, axis = Vector3.up, speed = 90 } };
        Fill(fx);
        Fill(audio);

        bank.MyMoney = 100;
        inventory.bank = bank; inventory.shooter = shooter;

        var board = Obj("Billboard", null, 0, 5, -45);
        billboards.billboards = new[] { board };

        scenes.sceneNames = new[] { "Interior" };
        scenes.distance = new[] { 40 };
        scenes.scenePositions = new[] { Obj("InteriorAnchor", null, -100, 0, -100).transform };

        // the UI
        var ui = canvas.AddComponent<UIManager>();
        ui.FPSControls = fps;
        ui.CarControls = UI("CarControls", controls.transform, false);
        ui.HeliControls = UI("HeliControls", controls.transform, false);
        ui.Hud = hud;
        ui.Map = UI("Map", UI("MapRoot", canvas.transform).transform, false);
        ui.mapImage = UI("MapImage", ui.Map.transform).GetComponent<RectTransform>();
        ui.mapImage.gameObject.AddComponent<PlaceMarker>();
        ui.mapZSlider = UI("mapZSlider", ui.Map.transform).AddComponent<Slider>();
        ui.mapZSlider.minValue = 1; ui.mapZSlider.maxValue = 20;
        ui.heightSlider = UI("heightSlider", ui.CarControls.transform, false);
        ui.hoverSlider = ui.heightSlider.AddComponent<Slider>();
        ui.hoverSlider.onValueChanged.AddListener(v => ui.OnHoverChanged());
        ui.actionMsgs = new[] { "Wasted him!", "Nice one!", "Boom!" };
        ui.gameOverMsgs = new[] { "Wasted", "Game over" };
        Fill(ui, "moneyButton", "weaponBuyButton", "ammoButton", "driveButton", "nosButton", "grabBtn", "doorBtn", "garageBtn", "slowMoTxt",
            "carJumpBtn", "driftBtn", "PlayMG_Btn", "ch_zoom", "wanted_msg", "selfieUi", "logo", "stuntHelp", "carResetBtn", "fps", "marker");

        var phone = UI("Phone", canvas.transform);
        phone.AddComponent<ShareImage>();
        var dudeApp = phone.AddComponent<IDude>();
        Fill(dudeApp, "carApp", "coinApp", "cheatApp", "viewPic");
        ui.camSLider.onValueChanged.AddListener(v => dudeApp.SetCamZoom());

        // vehicles in the world
        Car("Car", null, 6, -6, 0, false, false, false);
        Car("DriftCar", null, 6, -14, 1, true, false, false);
        Car("HoverCar", null, 6, -22, 2, false, true, false);
        var heli = Obj("Helicopter", null, 16, 0, -10);
        heli.AddComponent<Rigidbody>().isKinematic = true;
        heli.AddComponent<HeliController>().camTarget = Obj("HeliCamTarget", heli.transform, 0, 4, -10).transform;
        Box(Obj("HeliDoor", heli.transform, -2.5f, 1, 0, "CDoor"), 1, 2, 2, true);

        var parked = Car("ParkedCar", null, 0, 60, 3, false, false, false);
        var culler = Obj("ParkedCarCuller", null, 0, 0, 60);
        culler.AddComponent<MeshRenderer>();
        culler.AddComponent<CarCuller>().car = parked.transform;

        var spawner = Obj("CarSpawner", null, 30, 0, -60).AddComponent<CarSpawner>();
        spawner.cars = new[] { followCar.gameObject };
        spawner.aiTarget = Obj("SpawnerTarget", null, 30, 0, -100).transform;

        var traffic = Obj("TrafficCar", null, 40, 0, -20);
        traffic.AddComponent<Rigidbody>().isKinematic = true;
        Box(traffic, 2, 1.5f, 4, false, 0.75f);
        Box(Obj("TrafficBody", traffic.transform, 0, 0, 0, "Car"), 2, 1.5f, 4, true, 0.75f);
        traffic.AddComponent<NavMeshAgent>().speed = 8;
        traffic.AddComponent<Car_AI>().wheels = new[] { Obj("TrafficWheel", traffic.transform).transform };
        ai.aiCars.Add(traffic.transform);

        var garage = Obj("Garage", null, -60, 0, -10);
        Box(garage, 6, 3, 6, true, 1.5f);
        garage.AddComponent<Garage>();
        Obj("GaragePoint", garage.transform).AddComponent<GaragePoint>();

        // stands, property, save point, things to look at (a row at z = 5, seen from z = 0)
        GameObject Stand(string name, float x, string tag)
        {
            var s = Obj(name, null, x, 0, 5, tag);
            Box(s, 1.5f, 3, 1, false, 1.5f);
            return s;
        }
        var gunStand = Stand("GunStand", -20, "WPN").AddComponent<GunId>();
        gunStand.id = 2; gunStand.price = 500; gunStand.bought = false;
        Stand("AmmoStand", -15, "Ammo");
        Stand("NadeStand", -10, "Nade");
        var property = Stand("Property", -25, "Propt").AddComponent<PropertyDealer>();
        property.lockObject = Obj("PropertyLock", null, -25, 0, 8);
        property.particlePos = property.transform;
        inventory.properties = new[] { property };
        Stand("HouseDoor", -30, "HDoor");
        var radio = Stand("Radio", -35, "Act").AddComponent<Interactable>();
        radio.voices = new[] { Clip("Song0"), Clip("Song1") };
        var lamp = Stand("LampSwitch", -40, "Act").AddComponent<Interactable>();
        lamp.Music = false; lamp.switchLight = true; lamp.voices = new[] { Clip("Click") };
        lamp.thingToSwitch = Obj("Lamp", null, -40, 3, 8);
        Stand("Crate", -45, "Phzx");
        Box(Obj("SavePoint", null, -20, 1, -20, "Save"), 3, 2, 3, true);
        var tv = Obj("TV", null, -45, 1, -20, "Tv");
        Box(tv, 2, 2, 1, true);
        Obj("TvScreen", tv.transform, 0, 0, 0, "Untagged", false);
        var cassette = Obj("Cassette", null, -40, 0, -20, "Phzx");
        Box(cassette, 0.3f, 0.2f, 0.3f, false, 0.1f);
        cassette.AddComponent<Rigidbody>();
        cassette.AddComponent<Secret>().message = "Be kind, rewind";
        Box(Obj("Fence", Obj("FenceRoot", null, -50, 0, 20).transform, 0, 1, 0, "Fence"), 4, 2, 0.2f);
        Box(Obj("Trunk", Obj("Tree", null, -50, 0, 30, "Tree").transform, 0, 2), 0.5f, 4, 0.5f);
        Box(Obj("InterZone", null, 50, 1, 50, "Inter"), 10, 2, 10, true);
        Box(Obj("FinishZone", null, 60, 1, -60, "Finish"), 4, 2, 4, true);
        var wheel = Obj("FerrisWheel", null, 80, 10, 0).AddComponent<FerrisWheel>();
        wheel.seats = new[] { Obj("Seat0", wheel.transform, 0, 8, 0).transform, Obj("Seat1", wheel.transform, 0, -8, 0).transform };
        var plane = Obj("AirPlane", null, 0, 80, 100);
        plane.AddComponent<AudioSource>().clip = Clip("PlaneFly");
        plane.AddComponent<Plane>();
        var sprinkler = Obj("Sprinkler", null, 25, 0, 25);
        sprinkler.AddComponent<ParticleSystem>();
        sprinkler.AddComponent<ParticlePusher>();
        var carCamRig = Obj("CarCamRig", null, 0, 2, -70);
        Obj("CarCamLens", carCamRig.transform, 0, 1, -5);
        carCamRig.AddComponent<CarCam>();
        Obj("EditorDebug").AddComponent<EditorDebug>();
        foreach (var (name, x, y, z, idle) in new[] { ("IdleMobile", -20f, 0f, -60f, 0), ("IdleSit", -10f, 0f, -60f, 1), ("IdleAngry", 0f, 0f, -60f, 2), ("IdleDancer", 10f, 0f, -60f, 3) })
        {
            var p = Person(name, null, false);
            p.transform.position = new Vector3(x, y, z);
            var m = p.GetComponent<ManAI>();
            m.IsIdle = true; m.UseMobile = idle == 0; m.SitNAim = idle == 1; m.Angry = idle == 2; m.danceId = idle == 3 ? 9 : 0;
            ai.idlePeople.Add(p.transform);
        }

        // mini games
        var basket = Obj("BasketballGame", null, -80, 0, 40, "Untagged", false);
        var baller = Obj("BasketBaller", basket.transform, 0, 0, 0);
        baller.AddComponent<Animator>();
        Box(baller, 1, 1, 1, true, 3).center = new Vector3(0, 3, 3); // the hoop, 4 m ahead of the ball and 2 m up
        var bb = baller.AddComponent<BasketBaller>();
        bb.power = 144;
        var ball = Obj("Basketball", basket.transform, 0, 1, -1, "Phzx");
        bb.ball = ball.AddComponent<Rigidbody>();
        bb.ball.isKinematic = true;
        bb.ball.mass = 0.6f;
        ball.AddComponent<SphereCollider>().radius = 0.12f;
        bb.cheerGuy = Obj("CheerGuy", basket.transform).AddComponent<Animator>();
        var bbCam = Obj("BasketCam", basket.transform, 0, 1.6f, -2);
        bb.cam = bbCam.AddComponent<Camera>();
        Fill(bb);
        var golf = Obj("GolfGame", null, -80, 0, 80, "Untagged", false);
        var gman = golf.AddComponent<GolfManager>();
        var golfBall = Obj("GolfBall", golf.transform, 0, 0, 1);
        golfBall.AddComponent<SphereCollider>().radius = 0.05f;
        gman.golfBall = golfBall.transform;
        gman.targetHole = Obj("Hole", golf.transform, 0, 0, 60).transform;
        gman.camTargetPos = Obj("GolfCamTarget", golf.transform, 0, 2, -4).transform;
        gman.golfCam = Obj("GolfCam", golf.transform).transform;
        var golfer = Obj("Golfer", Obj("GolferRoot", golf.transform).transform);
        golfer.AddComponent<Animator>();
        var gf = golfer.AddComponent<Golfer>();
        gf.ballrb = golfBall.AddComponent<Rigidbody>();
        gf.aimPs = Ps("AimPs", golfer.transform);
        ui.MiniGames = new[] { basket, golf };
    }

    /// <summary>A person (or police) with a ragdoll, looks, a culler and a hit trigger.</summary>
    static GameObject Person(string name, Transform parent, bool police)
    {
        var p = Obj(name, parent, 0, 0, 0, "PPL");
        p.AddComponent<NavMeshAgent>();
        p.AddComponent<Animator>();
        var cap = p.AddComponent<CapsuleCollider>(); cap.center = new Vector3(0, 1.4f, 0); cap.height = 2.8f;
        p.AddComponent<AudioSource>();
        var m = p.AddComponent<ManAI>();
        m.IsPolice = police; m.Randomise = !police;
        var rig = Obj("Rig", p.transform);
        m.rig = rig;
        var hips = Obj("Hips", rig.transform, 0, 1, 0, "NPC");
        hips.AddComponent<Rigidbody>().isKinematic = true;
        Box(hips, 0.4f, 0.4f, 0.4f);
        var thud = hips.AddComponent<RagdollCollider>();
        thud.aud = hips.AddComponent<AudioSource>();
        var head = Obj("Head", rig.transform, 0, 1.7f, 0, "NPC");
        head.AddComponent<Rigidbody>().isKinematic = true;
        head.AddComponent<SphereCollider>().radius = 0.15f;
        head.AddComponent<CharacterJoint>();
        var body = Obj("Mesh", p.transform);
        body.AddComponent<SkinnedMeshRenderer>().materials = new[] { new Material("Skin") };
        body.AddComponent<Culler>().root = hips.transform;
        var trigger = Obj(police ? "PoliceTrigger" : "HitTrigger", p.transform, 0, 0, 0, "Untagged", police);
        trigger.layer = 2;
        var ts = trigger.AddComponent<SphereCollider>(); ts.isTrigger = true; ts.radius = 1.5f; ts.center = new Vector3(0, 1, 0.8f);
        trigger.AddComponent<PoliceTrigger>();
        if (police)
        {
            m.bat = Obj("Bat", p.transform);
            m.pistol = Obj("Pistol", p.transform, 0, 0, 0, "Untagged", false);
            m.muzzle = Obj("Muzzle", p.transform, 0, 1.5f, 0.3f, "Untagged", false);
        }
        else
        {
            m.hitTrigger = trigger;
            GameObject[] Looks(string kind, int n) => Enumerable.Range(0, n).Select(i => Obj(kind + i, p.transform, 0, 0, 0, "Untagged", false)).ToArray();
            m.Headwear = Looks("Hat", 2); m.Eyewear = Looks("Glasses", 2); m.Moustaches = Looks("Moustache", 2);
            m.Beards = Looks("Beard", 2); m.Costumes = Looks("Costume", 2); m.shoes = Looks("Shoe", 2);
        }
        return p;
    }

    /// <summary>A drivable car: body, door, driver, wheels; a drift car has a back wheel, a hover car a hover motor.</summary>
    static MobileInputGet Car(string name, Transform parent, float x, float z, int id, bool drift, bool hover, bool follow)
    {
        var car = Obj(name, parent, x, 0, z);
        car.AddComponent<Rigidbody>().mass = 1000;
        var vp = car.AddComponent<VehicleParent>();
        vp.id = id;
        var input = car.AddComponent<MobileInputGet>();
        input.enabled = false;
        input.driver = Obj("Driver", car.transform, 0, 1, 0, "Untagged", false);
        input.firstPresonViewTarget = Obj("FPTarget", car.transform, 0, 1.3f, 0.3f).transform;
        car.AddComponent<VehicleAssist>().enabled = false;
        car.AddComponent<FlipControl>().enabled = false;
        car.AddComponent<VehicleBalance>().enabled = false;
        car.AddComponent<StuntDetect>().enabled = false;
        if (follow) car.AddComponent<FollowAI>();
        Box(Obj("Body", car.transform, 0, 0, 0, "Car"), 2, 1.5f, 4, true, 0.75f);
        Box(Obj("Door", car.transform, -1.5f, 1, 0, "CDoor"), 1, 2, 2, true);
        Box(Obj("DoorRight", car.transform, 1.5f, 1, 0, "CDoor"), 1, 2, 2, true);
        var w = Obj("WheelRL", car.transform, -1.3f, 0.9f, -1.5f, "Wheel");
        Box(w, 0.6f, 1.8f, 1);
        w.AddComponent<Wheel>();
        var engine = Obj("Engine", car.transform);
        if (hover)
        {
            var hm = engine.AddComponent<HoverMotor>();
            hm.wheels = new[] { Obj("HoverWheel0", car.transform).AddComponent<HoverWheel>(), Obj("HoverWheel1", car.transform).AddComponent<HoverWheel>() };
            vp.engine = hm;
        }
        else vp.engine = engine.AddComponent<GasMotor>();
        if (drift) input.backWheel = Obj("BackWheel", car.transform, 0, 0.4f, -1.5f).transform;
        return input;
    }
}
