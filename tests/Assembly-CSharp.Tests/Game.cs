using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh: scene 0 loaded through the example's scenes, output captured.</summary>
public abstract class Game : System.IDisposable
{
    protected readonly StringWriter Out = new StringWriter();

    protected Game()
    {
        Host.Reset();
        Random.InitState(7);
        System.Console.SetOut(Out);
        Scenes.Register();
        Host.LoadFirstScene();
    }

    /// <summary>No script may fail silently: the engine prints what a script threw.</summary>
    public void Dispose()
    {
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.DoesNotContain("Exception:", Out.ToString());
        Assert.DoesNotContain("Error:", Out.ToString());
    }

    protected static void Run(params string[] lines) { foreach (var l in lines) Program.Run(l); }
    protected static void Wait(float seconds) => Host.Run(seconds);
    protected static GameObject Go(string name) => Program.Find(name);
    protected static T Get<T>(string name) => Go(name).GetComponent<T>();
    protected bool Printed(string text) => Out.ToString().Contains(text);

    protected static void ToMenu() => Wait(1.2f);
    protected static void ToGame() { ToMenu(); Run("send MenuCanvas Play"); Wait(3.2f); }

    protected static PlayerController Player => GameManager.Instance.player;
    protected static Shooter Shooter => GameManager.Instance.shooter;
    protected static UIManager UI => UIManager.Instance;

    /// <summary>Places the player at x, y, z, looking along +z as at the start.</summary>
    protected static void Place(float x, float z, float y = 0) => Player.transform.position = new Vector3(x, y, z);

    /// <summary>The first person of the crowd, stood still at x, z.</summary>
    protected static ManAI Person(float x, float z)
    {
        var m = AIManager.Instance.alivePeople[0].GetComponent<ManAI>();
        m.transform.position = new Vector3(x, 0, z);
        m.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
        return m;
    }

    protected static void Select(string gun)
    {
        while (Shooter.CurrentGun.name != gun) Run("send Canvas ChangeWeapon true");
    }

    /// <summary>Holds the fire button for that long, then lets the gun's time gap pass.</summary>
    protected static void Fire(float seconds = 0.05f) { Run("send FireButton OnPointerDown"); Wait(seconds); Run("send FireButton OnPointerUp"); Wait(0.6f); }

    protected static void EnterCar(string car)
    {
        var door = Go(car).GetComponentsInChildren<Collider>().First(c => c.tag == "CDoor").transform;
        Place(door.position.x, door.position.z);
        Wait(0.1f);
        Run("send Canvas EnterExitCar");
    }
}
