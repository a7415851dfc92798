/*
 * Exercises the green-versus-grey strategy mode on a scene with one base at each end of the z
 * axis, units built component by component, and the two money managers. Each test places units
 * with Unit, advances the clock with Engine.Step or Engine.Run, and then checks targets, nav
 * destinations, speeds and health. The constructor's bases exist in every test, so a unit always
 * has an opposing base to head for. Damage is checked as a multiple of sniperdamage rather than as
 * an exact total, so the checks hold however many shots land.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using System.Linq;
using Xunit;

/// <summary>Green-vs-grey strategy: units, bases and income.</summary>
public class StrategyTests : SceneTest
{
    /// <summary>
    /// Green's door sits at z 30 and grey's at z -30; the tests read their health and door
    /// positions.
    /// </summary>
    readonly basehealth greenBase, greyBase;

    public StrategyTests()
    {
        greenBase = Base("greenbase", 30, 1);
        greyBase = Base("greybase", -30, -1);
    }

    // The base's transform is its front door; its building lies behind it.
    static basehealth Base(string tag, float z, float away)
    {
        var b = Make(tag, null, tag);
        b.transform.position = new Vector3(0, 0, z);
        var box = b.AddComponent<BoxCollider>();
        // The box is pushed 3 units past the door along away, so green's building is centred at z
        // 33 and grey's at z -33, apart from the door point that agents are sent to.
        box.center = new Vector3(0, 1, 3 * away); box.size = new Vector3(6, 2, 4);
        var h = b.AddComponent<basehealth>();
        h.startinghealth = 500;
        return h;
    }

    /// <summary>
    /// Green units face -z and grey units face +z, toward the other base; every unit shares 10
    /// damage a hit and a 10-unit radius and range.
    /// </summary>
    static playergunstrategy Unit(bool green, Vector3 at, int behavior = 2)
    {
        var go = Make(green ? "green" : "grey", null, green ? "green" : "grey", 8);
        go.transform.position = at;
        go.transform.rotation = Quaternion.Euler(0, green ? 180 : 0, 0);
        go.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<AudioSource>();
        var hp = go.AddComponent<playerhealth>();
        hp.startinghealth = 100; hp.deathtime = 1; hp.person = true;
        hp.anim = go.AddComponent<Animator>();
        hp.m_Slider = go.AddComponent<Slider>();
        hp.m_FillImage = go.AddComponent<Image>();
        var u = go.AddComponent<playergunstrategy>();
        u.GreenorGrey = green; u.behavior = behavior;
        u.navagnet = go.AddComponent<NavMeshAgent>();
        u.navagnet.speed = 3;
        u.anim = hp.anim; u.center = go; u.tur = go;
        u.tip = Make("tip", go.transform).transform;
        u.tip.localPosition = new Vector3(0, 1, 0.8f);
        u.gunline = go.AddComponent<LineRenderer>();
        u.muzzleflash = Make("flash", go.transform).AddComponent<ParticleSystem>();
        u.rocketblow = Make("blow", go.transform).AddComponent<ParticleSystem>();
        u.sniperdamage = 10; u.radius = 10; u.laserrange = 10; u.rotationSpeed = 20;
        u.repeattime = 0.5f; u.repeattimer = 0.5f; u.repeattimer2 = 1; u.updatetimer = 0.5f;
        return u;
    }

    [Fact]
    public void AUnitHeadsForTheOtherBaseTurnsOnTheNearestEnemyUnitAndShootsIt()
    {
        // Near is 5 units from the grey unit (offset 3, 4) and far is 10 (offset 8, 6), so near is
        // the nearest; both greens are disabled so only the grey unit acts.
        var grey = Unit(false, new Vector3(0, 0, -20));
        var far = Unit(true, new Vector3(-8, 0, -14)).GetComponent<playerhealth>();
        var near = Unit(true, new Vector3(3, 0, -16)).GetComponent<playerhealth>();
        near.GetComponent<playergunstrategy>().enabled = far.GetComponent<playergunstrategy>().enabled = false;
        Engine.Step();
        // After one step the unit has picked the opposing base and is heading for its door, the
        // transform position.
        Assert.Same(greenBase.gameObject, grey.enemybase);
        Assert.Equal(greenBase.transform.position, grey.navagnet.destination);
        Engine.Run(0.6f);
        Assert.Same(near.GetComponent<Collider>(), grey.nearestCollider);
        Assert.Equal(near.transform.position, grey.navagnet.destination);
        Engine.Run(2f);
        Assert.True(near.currenthealth < 100);
        // Each hit takes 10, so the loss is a multiple of 10; far staying at 100 shows that only
        // the nearest unit is shot.
        Assert.Equal(0, (100 - near.currenthealth) % 10);
        Assert.Equal(100, far.currenthealth);
    }

    [Fact]
    public void WithNoEnemyUnitsAUnitGoesToTheBaseAndDamagesIt()
    {
        // With no grey units, the lone green unit has the grey door 10 units away at z -30.
        var green = Unit(true, new Vector3(0, 0, -20));
        Engine.Step();
        Assert.Equal(500, greyBase.currenthealth);
        Assert.Same(greyBase.gameObject, green.enemybase);
        Engine.Run(5f);
        // Near the base the target becomes its box collider, and the grey base loses whole
        // multiples of 10 while green's stays at 500.
        Assert.Same(greyBase.GetComponent<BoxCollider>(), green.nearestCollider);
        Engine.Run(2f);
        Assert.True(greyBase.currenthealth < 500);
        Assert.Equal(0, (500 - greyBase.currenthealth) % 10);
        Assert.Equal(500, greenBase.currenthealth);
    }

    [Fact]
    public void Behaviour7StandsStillWhileFiringAndMovesAgainAfter()
    {
        // The target is 5 units ahead, inside the radius, and disabled so it never fires;
        // behaviour 7 must drop agent speed to 0 while firing and restore the 3 set in Unit once
        // the target is gone.
        var grey = Unit(false, new Vector3(0, 0, -20), 7);
        var target = Unit(true, new Vector3(0, 0, -15));
        target.enabled = false;
        Engine.Run(0.6f);
        Assert.Equal(0f, grey.navagnet.speed);
        Object.Destroy(target.gameObject);
        Engine.Run(0.5f);
        Assert.Equal(3f, grey.navagnet.speed);
    }

    [Fact]
    public void UnitsAt0HealthStopFiringAndAreRemovedAndTheWinnersHeadForTheBase()
    {
        // Greens deal 50 a hit, so two hits kill a 100-health grey, while greys deal 10.
        var greens = new[] { Unit(true, new Vector3(-1.5f, 0, -12)), Unit(true, new Vector3(1.5f, 0, -12)) };
        var greys = new[] { Unit(false, new Vector3(-1.5f, 0, -20)), Unit(false, new Vector3(1.5f, 0, -20)) };
        foreach (var g in greens) g.sniperdamage = 50;
        foreach (var u in greens.Concat(greys)) u.navagnet.speed = 0.5f;
        // Each dead grey's frame of death, shots and place then; a body stays for deathtime (1 s).
        var died = new System.Collections.Generic.Dictionary<playergunstrategy, (int frame, int shots, Vector3 at)>();
        // Every frame records a newly dead grey once, then checks each body still present: no
        // further shots, under 0.02 of movement, and after more than 30 frames no green still
        // targeting it.
        for (int i = 0; i < 250; i++)
        {
            Engine.Step();
            foreach (var u in greys)
                if (u && u.GetComponent<playerhealth>().currenthealth <= 0 && !died.ContainsKey(u))
                    died[u] = (i, u.muzzleflash.playCount, u.transform.position);
            foreach (var (u, dead) in died)
                if (u)
                {
                    Assert.Equal(dead.shots, u.muzzleflash.playCount);
                    Assert.True((u.transform.position - dead.at).magnitude < 0.02f);
                    if (i - dead.frame > 30) Assert.DoesNotContain(greens, g => g.nearestCollider == u.GetComponent<Collider>());
                }
        }
        // Both greys must be dead and removed, and at least one green must have retargeted the
        // grey base and be heading to its door.
        Assert.Equal(2, died.Count);
        Assert.All(greys, u => Assert.False(u));
        Assert.Contains(greens, g => g && g.nearestCollider == greyBase.GetComponent<BoxCollider>()
            && g.navagnet.destination == greyBase.transform.position);
    }

    [Fact]
    public void BothSidesEarnIncomeFrom500()
    {
        // Mine gains 10 every 2 s and theirs 20 every 4 s; over 8.05 s that is 4 × 10 and 2 × 20,
        // so both go from 500 to 540.
        var mine = Make("money").AddComponent<StrategyMoneyManager>();
        mine.currentIncrease = 10; mine.addtime = 2;
        mine.currentmoneyshow = Make("text").AddComponent<Text>();
        var theirs = Make("enemymoney").AddComponent<EnemyMoneyManager>();
        theirs.currentIncrease = 20; theirs.addtime = 4;
        Engine.Step();
        Assert.Equal("500", mine.currentmoneyshow.text);
        Engine.Run(8.05f);
        Assert.Equal(540, mine.currentmoney);
        Assert.Equal("540", mine.currentmoneyshow.text);
        Assert.Equal(540, EnemyMoneyManager.currentmoney);
    }
}
