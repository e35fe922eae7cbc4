using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PeopleTests : Game
{
    [Fact]
    public void People_walk_between_targets_look_different_idle_and_greet()
    {
        ToGame();
        var man = AIManager.Instance.alivePeople[0];
        Vector3 from = man.position;
        Wait(2);
        Assert.Contains(AIManager.Instance.manTargets, t => t.position == man.GetComponent<NavMeshAgent>().destination);
        Assert.NotEqual(from, man.position);
        Assert.All(AIManager.Instance.alivePeople, p => Assert.Contains(p.GetComponent<ManAI>().Headwear.Concat(p.GetComponent<ManAI>().Costumes), g => g.activeSelf));
        Assert.True(Get<Animator>("IdleMobile").GetBool("UseMobile"));
        Assert.True(Get<Animator>("IdleSit").GetBool("SitNAim") && Get<NavMeshAgent>("IdleSit").speed == 0);
        Assert.True(Get<Animator>("IdleAngry").GetBool("Angry"));
        Assert.InRange(Get<Animator>("IdleDancer").GetInteger("Dance"), 1, 8);

        var greeter = Person(0, 8);
        greeter.transform.rotation = Quaternion.Euler(0, 180, 0);
        greeter.GetComponent<NavMeshAgent>().isStopped = false;
        greeter.GetComponent<NavMeshAgent>().speed = 0;
        Wait(4);
        Assert.True(greeter.GetComponent<Animator>().GetBool("Hi"));
    }

    [Fact]
    public void A_hurt_person_ducks_runs_or_fights_back()
    {
        ToGame();
        var reactions = AIManager.Instance.alivePeople.ToList().Select(p =>
        {
            var m = p.GetComponent<ManAI>();
            m.TakeDamage(10, Vector3.zero, false);
            var a = m.GetComponent<Animator>();
            return a.GetBool("Duck") ? "duck" : a.GetBool("Fight") ? "fight" : a.GetBool("Run1") || a.GetBool("Run2") ? "run" : "none";
        }).Distinct().ToList();
        Assert.Equal(new[] { "duck", "fight", "run" }, reactions.OrderBy(r => r));
        var fighter = AIManager.Instance.alivePeople.Select(p => p.GetComponent<ManAI>()).First(m => m.GetComponent<Animator>().GetBool("Fight"));
        Assert.True(fighter.hitTrigger.activeSelf);
        fighter.transform.position = Player.transform.position + Vector3.forward;
        Wait(0.1f);
        Host.Send(fighter.gameObject, "ApplyDamage");
        Assert.True(fighter.GetComponent<Animator>().GetBool("HitPlayer"));
        Assert.Equal(100 - fighter.damage, Player.health);
    }

    [Fact]
    public void A_killed_person_ragdolls_drops_cash_calls_police_and_is_replaced_when_far()
    {
        ToGame();
        Select("Pistol");
        var man = Person(0, 10);
        man.health = 20;
        Fire();
        Assert.All(man.bodies, b => Assert.False(b.isKinematic));
        Assert.DoesNotContain(AIManager.Instance.alivePeople, t => t == man.transform);
        Assert.Contains(Host.Objects, o => o.name == "Cash(Clone)" && o.activeInHierarchy);
        Assert.Contains(UI.actionText.text, UI.actionMsgs);
        Assert.True(Printed("AMenu.showRateCenter 4"));
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal("1/5", UI.wantedText.text);
        Assert.True(FxManager.Instance.dustPs.isPlaying);

        Wait(14);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Vector3.Distance(man.bodies[0].position, Player.transform.position) > 40);
        Assert.False(man);
        Assert.Equal(15, AIManager.Instance.alivePeople.Count);
    }

    [Fact]
    public void Run_over_by_the_players_car_calls_police_but_not_by_traffic()
    {
        ToGame();
        var man = Person(60, 60);
        Host.Send(man.gameObject, "OnTriggerEnter", Go("TrafficBody").GetComponent<Collider>());
        Assert.True(man.health == 100 && !man.bodies[0].isKinematic);
        Assert.Equal(0, GameManager.Instance.wantedLevel);

        EnterCar("Car");
        var other = Person(60, 60);
        Host.Send(other.gameObject, "OnTriggerEnter", Go("Car").GetComponentInChildren<Collider>());
        Assert.False(other.bodies[0].isKinematic);
        Assert.Equal(1, GameManager.Instance.wantedLevel);
    }

    [Fact]
    public void A_snowball_hit_tumbles_and_hurts()
    {
        ToGame();
        var man = Person(60, 60);
        var ball = Object.Instantiate(GameManager.Instance.snowBall, new Vector3(60, 1, 60), Quaternion.identity);
        ball.GetComponent<Rigidbody>().isKinematic = true;
        Wait(0.1f);
        Assert.False(ball.activeSelf);
        Assert.Equal(90, man.health);
        Assert.True(man.GetComponent<Animator>().GetBool("Tumble"));
    }

    [Fact]
    public void A_kill_raises_the_wanted_level_and_police_chase_hit_and_shoot()
    {
        ToGame();
        Person(0, 10).Die(Vector3.zero, true, false);
        Assert.Equal(1, GameManager.Instance.wantedLevel);
        Assert.Equal(2, AIManager.Instance.AlivePolice);
        var police = Host.Objects.Where(o => o.name == "Police(Clone)").Select(o => o.GetComponent<ManAI>()).ToList();
        Assert.Equal(2, police.Count);
        Assert.All(police, p => Assert.False(p.IsShooter));
        var cop = police[0];
        Wait(1.1f);
        Assert.Equal(Player.transform.position.x, cop.GetComponent<NavMeshAgent>().destination.x);
        cop.transform.position = new Vector3(0, 0, 1.5f);
        Wait(0.1f);
        Assert.True(cop.GetComponent<Animator>().GetBool("HitPlayer"));
        Host.Send(cop.gameObject, "ApplyDamage");
        Assert.True(Player.health < 100);

        EnterCar("Car");
        cop.transform.position = Player.transform.position + new Vector3(0, 0, 10);
        Wait(1.1f);
        Assert.True(cop.pistol.activeSelf && cop.GetComponent<NavMeshAgent>().isStopped);
    }

    [Fact]
    public void The_wanted_level_stops_at_five_police_shoot_above_two_and_their_deaths_lower_it()
    {
        ToGame();
        for (int i = 0; i < 7; i++) GameManager.Instance.WantedLevelUp();
        Assert.Equal(5, GameManager.Instance.wantedLevel);
        Assert.Equal(10, AIManager.Instance.AlivePolice);
        var police = Host.Objects.Where(o => o.name == "Police(Clone)").Select(o => o.GetComponent<ManAI>()).ToList();
        Assert.Equal(6, police.Count(p => p.IsShooter));

        var shooter = police.Last();
        shooter.transform.position = new Vector3(0, 0, 15);
        Wait(1.1f);
        Run("send Police(Clone) Shoot");
        Object.FindObjectsOfType<ManAI>().Where(p => p.IsShooter).ToList().ForEach(p => Host.Send(p.gameObject, "Shoot"));
        Assert.True(Player.health < 100);

        police[0].Die(Vector3.zero, true, false);
        Assert.Equal(5, GameManager.Instance.wantedLevel);
        police[1].Die(Vector3.zero, true, false);
        Assert.Equal(4, GameManager.Instance.wantedLevel);
        Assert.Equal("4/5", UI.wantedText.text);

        EnterCar("Car");
        int health = Player.health;
        shooter.transform.position = Go("Car").transform.position + new Vector3(10, 0, 0);
        Host.Send(shooter.gameObject, "Shoot");
        Assert.True(Player.health < health);
    }
}
