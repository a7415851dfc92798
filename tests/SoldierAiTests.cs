/*
 * Exercises the enemy soldier scripts and the tank-mode enemyhealth by building bodies with
 * colliders, animators, agents and child head and tip transforms. Tagged targets such as player,
 * ally, playerbullet and tank are placed, and time is stepped to observe destinations, speeds,
 * flags, animator bools and fired bullet clones. xUnit runs the constructor for every test after
 * SceneTest's reset, so each test starts with a fresh enemybulletpooler of 20. The rigs use short
 * timings so each phase falls inside a brief run: patrol, sighting, firing a magazine, reloading,
 * losing sight and dying. Unity's null comparison on a destroyed component confirms final removal.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The shooter's soldier AIs and the tank-mode enemy.</summary>
public class SoldierAiTests : SceneTest
{
    public SoldierAiTests()
    {
        var shells = Make("pool").AddComponent<enemybulletpooler>();
        shells.pooledObject = Engine.Prefab("bullet");
        shells.pooledAmount = 20;
    }

    static int Fired() => Named("bullet(Clone)").Length;

    /// <summary>
    /// The collider is centred at height 1, level with the soldiers' heads and tips rather than the
    /// ground.
    /// </summary>
    static GameObject Target(string tag, Vector3 at)
    {
        var t = Make(tag, null, tag);
        t.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        t.transform.position = at;
        return t;
    }

    static GameObject Body(string name)
    {
        var go = Make(name);
        go.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        go.AddComponent<Animator>();
        return go;
    }

    static Transform Child(GameObject go, string name, Vector3 local)
    {
        var c = Make(name, go.transform).transform;
        c.localPosition = local;
        return c;
    }

    /// <summary>
    /// A bulletpooler carries 27 search points lined up at z 20 to 46. The test expects the first,
    /// at z 20, to be the opening patrol destination.
    /// </summary>
    static enemyai Patroller()
    {
        var points = Make("points").AddComponent<bulletpooler>();
        points.pooledObject = Engine.Prefab("unused");
        points.searchpoints = new Transform[27];
        for (int i = 0; i < 27; i++) { points.searchpoints[i] = Make("point" + i).transform; points.searchpoints[i].position = new Vector3(0, 0, 20 + i); }
        var go = Body("soldier");
        var ai = go.AddComponent<enemyai>();
        ai.nav = go.AddComponent<NavMeshAgent>();
        ai.head = Child(go, "head", new Vector3(0, 1.5f, 0.6f));
        ai.tip = Child(go, "tip", new Vector3(0, 1.2f, 0.8f));
        ai.muzzleflash = go.AddComponent<ParticleSystem>();
        ai.shoot = go.AddComponent<AudioSource>();
        ai.blowup = Make("blowup", go.transform);
        ai.blowupblood = Make("blood", go.transform);
        // Sight 20 and attack range 10 shape the tests below, where targets at z 9 fall inside
        // both ranges.
        ai.startinghealth = 50; ai.sightrange = 20; ai.attackRange = 10; ai.justLostSight1 = 3; ai.justLostSight2 = -1;
        ai.repeater = 0.5f; ai.repeater2 = 1; ai.calltime = 0.5f; ai.waitshoot = 0.2f; ai.rotationSpeed = 10;
        ai.bulletcount = ai.bulletcountstart = 3; ai.reload2 = 0.5f; ai.reload3 = 0.5f; ai.deathtime = 1;
        return ai;
    }

    [Fact]
    public void ASoldierPatrolsSeesThePlayerStopsShootsAndReloads()
    {
        var ai = Patroller();
        var player = Target("player", new Vector3(0, 0, 9));
        Engine.Step();
        Assert.Equal(new Vector3(0, 0, 20), ai.nav.destination);
        Engine.Run(1f);
        Assert.Same(player, ai.attackDestination);
        // At z 9, within attackRange 10, it halts with speed 0 and fires from its tip.
        Assert.Equal(0f, ai.nav.speed);
        Assert.True(Fired() >= 1);
        Assert.Equal(ai.tip.position, Named("bullet(Clone)")[0].transform.position);
        Engine.Run(5f);
        Assert.True(Fired() > 3); // a magazine of 3, then a refill
    }

    [Fact]
    public void ASoldierShootsAnAllyInRangeAndPatrolsAgainOnceItIsDestroyed()
    {
        var ai = Patroller();
        var ally = Target("ally", new Vector3(0, 0, 9));
        Engine.Run(1f);
        Assert.Same(ally, ai.attackDestination);
        Assert.True(Fired() >= 1);
        // Destroying the target mid-fight must not log an error. The soldier then clears
        // sightclock and returns to its patrol speed.
        Object.Destroy(ally);
        Engine.Run(0.5f);
        Assert.DoesNotContain(Debug.log, l => l.StartsWith("Error"));
        Assert.False(ai.sightclock);
        Assert.Equal(ai.speed, ai.nav.speed);
    }

    [Fact]
    public void ASoldierChasesWhenSightIsLostThenForgetsAndDiesAtZero()
    {
        var ai = Patroller();
        var player = Target("player", new Vector3(0, 0, 9));
        Engine.Run(1f);
        // The player moves 69 back behind a 4 by 4 box at z -57 while the soldier is still
        // sighted. It chases to the player's position at full speed.
        player.transform.position = new Vector3(0, 0, -60);
        var cover = Make("cover");
        cover.AddComponent<BoxCollider>().size = new Vector3(4, 4, 2);
        cover.transform.position = new Vector3(0, 1, -57); // hides the player
        Engine.Run(1f);
        Assert.True(ai.sighted);
        Assert.Equal(ai.speed, ai.nav.speed);
        Assert.Equal(player.transform.position, ai.nav.destination);
        // Four more seconds without sight clear the target and the sight clock.
        Engine.Run(4f);
        Assert.Null(ai.attackDestination);
        Assert.False(ai.sightclock);

        // Zero health takes effect on the next Step: the soldier is flagged dead, Death_b is set
        // and its agent is disabled. It is destroyed after deathtime 1, and ai == null uses
        // Unity's overloaded equality, which is true for a destroyed component.
        ai.currenthealth = 0;
        Engine.Step();
        Assert.True(ai.dead);
        Assert.True(ai.anim.GetBool("Death_b"));
        Assert.False(ai.nav.enabled);
        Engine.Run(1.05f);
        Assert.True(ai == null);
    }

    /// <summary>
    /// The trigger child spans 40 by 40 around the hunter, so a player 15 away lies inside it. The
    /// test expects a chase at movespeed 3, an approach within inattackrange 6, and two rounds per
    /// magazine with reloadtime 1.
    /// </summary>
    static newenemyai Hunter()
    {
        var go = Body("hunter");
        go.AddComponent<Rigidbody>().useGravity = false;
        var sight = Make("sight", go.transform);
        var area = sight.AddComponent<BoxCollider>();
        area.isTrigger = true; area.size = new Vector3(40, 2, 40);
        go.AddComponent<AudioSource>();
        var ai = go.AddComponent<newenemyai>();
        ai.nav = go.AddComponent<NavMeshAgent>();
        ai.head = Child(go, "head", new Vector3(0, 1.5f, 0.6f)).gameObject;
        ai.tip = Child(go, "tip", new Vector3(0, 1.2f, 0.8f));
        ai.muzzleflash = go.AddComponent<ParticleSystem>();
        ai.shoot = Make("gun", go.transform).AddComponent<AudioSource>();
        ai.blowup = Make("blowup", go.transform);
        ai.blowupblood = Make("blood", go.transform);
        ai.searchOrBase = 2; ai.attackrange = 10; ai.inattackrange = 6; ai.sightrange = 20; ai.movespeed = 3; ai.rotationSpeed = 20;
        ai.repeater = 0.25f; ai.waitrate = 0.25f; ai.sight = 2; ai.shoottime = 0.5f; ai.reloadtime = 1;
        ai.bulletcount = ai.bulletcount1 = 2; ai.startinghealth = 30; ai.bulletdamage = 10; ai.deathtime = 1;
        return ai;
    }

    [Fact]
    public void AHunterLocksOnHuntsShootsAndReloads()
    {
        var ai = Hunter();
        var player = Target("player", new Vector3(0, 0, 15));
        // After 0.6 s the player at z 15, within sightrange 20, is locked on and chased at speed
        // 3.
        Engine.Run(0.6f);
        Assert.Same(player, ai.attackdestination);
        Assert.Equal(3f, ai.nav.speed);
        Assert.Equal(player.transform.position, ai.nav.destination);
        // Within 4 s it closes to 6 or less, fires its two-round magazine and enters the reload.
        Engine.Run(4f);
        Assert.True(ai.attackhim);
        Assert.InRange((player.transform.position - ai.transform.position).magnitude, 0f, 6f);
        Assert.Equal(2, Fired());
        Assert.True(ai.anim.GetBool("Reload_b"));
        Engine.Run(1.5f);
        Assert.True(Fired() > 2);

        ai.currenthealth = 0; // dies in the fight: no more shots or agent calls
        // deathtime 3 keeps the dead hunter in the scene through the 2 s run, so the test can
        // check that it fires no more.
        ai.deathtime = 3;
        Engine.Step();
        int fired = Fired();
        Engine.Run(2f);
        Assert.Equal(fired, Fired());
        Assert.DoesNotContain(Debug.log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void AHunterLosesHealthToPlayerBulletsAndDies()
    {
        var ai = Hunter();
        Engine.Step();
        // Each playerbullet overlaps the hunter for 0.05 s and is destroyed before the next. Three
        // hits of bulletdamage 10 take startinghealth 30 down to 0.
        for (int i = 0; i < 3; i++)
        {
            var bullet = Target("playerbullet", ai.transform.position);
            Engine.Run(0.05f);
            Object.Destroy(bullet);
            Engine.Step();
        }
        Assert.Equal(0, ai.currenthealth);
        Assert.True(ai.dead);
        Assert.True(ai.die.isPlaying);
        Assert.False(ai.nav.enabled);
        Engine.Run(1.05f);
        Assert.True(ai == null);
    }

    [Fact]
    public void ATerroristFiresWhileAnAllyIsAheadReloadsAndStopsWhenNoneIs()
    {
        var go = Body("terrorist");
        var t = go.AddComponent<terroristshoot>();
        t.head = Child(go, "head", new Vector3(0, 1.5f, 0.6f));
        t.tip = Child(go, "tip", new Vector3(0, 1.2f, 0.8f));
        t.cal = go.AddComponent<AudioSource>();
        t.shell = Make("shells", go.transform).AddComponent<AudioSource>();
        t.muzzleflash = go.AddComponent<ParticleSystem>();
        // Fires every 0.2 s from a magazine of 3 and needs reloadthresh 0.5 s before firing again.
        t.firetime = 0.2f; t.bulco = 3; t.reloadthresh = 0.5f; t.sightrange = 20; t.updatetime = 0.25f; t.updatetime2 = 0.25f;
        // An ally 8 ahead, inside sightrange 20, makes it fire, and 1 s is enough for the whole
        // magazine of 3.
        var player = Target("ally", new Vector3(0, 0, 8));
        Engine.Run(1f);
        Assert.True(t.fireit);
        Assert.Equal(3, Fired());
        Assert.Equal(0, t.bulletcount);
        Engine.Run(0.6f);
        Assert.True(Fired() > 3); // reloaded after reloadthresh
        // Moved 30 to the side, the ally is no longer ahead, and firing stops within 0.3 s.
        player.transform.position = new Vector3(30, 0, 0);
        Engine.Run(0.3f);
        Assert.False(t.fireit);
        int fired = Fired();
        Engine.Run(1f);
        // No shots follow once no ally is ahead.
        Assert.Equal(fired, Fired());
        player.transform.position = new Vector3(0, 0, 50); // ahead, beyond sightrange
        Engine.Run(1f);
        Assert.False(t.fireit);
    }

    [Fact]
    public void ATowerDefenseSoldierFollowsThePlayerFacesItAndFiresOnlyWithAnAllyAheadInSight()
    {
        var go = Body("soldier");
        var ai = go.AddComponent<towerdefenseenemyai>();
        go.AddComponent<NavMeshAgent>().speed = 2;
        ai.head = Child(go, "head", new Vector3(0, 1.5f, 0.6f));
        ai.tip = Child(go, "tip", new Vector3(0, 1.2f, 0.8f));
        ai.cal = go.AddComponent<AudioSource>();
        ai.shell = Make("shells", go.transform).AddComponent<AudioSource>();
        ai.muzzleflash = go.AddComponent<ParticleSystem>();
        ai.speed = 1; ai.updatetime = 0.25f; ai.updatetime2 = 0.25f; ai.lookrange = 30; ai.rotationSpeed = 20;
        ai.firetime = 0.2f; ai.bulco = 10; ai.reloadthresh = 0.5f; ai.sightrange = 20;
        var player = Make("Player", null, "Player"); // followed; without a collider the ray meets the ally ahead
        // The player at (6, 0, 10) is followed and faced. The ally at (3, 0, 5) lies halfway along
        // that line, so it is the collider met ahead.
        player.transform.position = new Vector3(6, 0, 10);
        var ally = Target("ally", new Vector3(3, 0, 5));
        Engine.Run(1f);
        // Having moved past z 1 and turned to within 0.05 of the player's direction, it fires at
        // the ally, at least two rounds at firetime 0.2.
        Assert.True(ai.transform.position.z > 1f);
        Assert.True((ai.transform.forward - (player.transform.position - ai.transform.position).normalized).magnitude < 0.05f);
        Assert.True(ai.fireit);
        Assert.True(Fired() >= 2);
        var wall = Make("wall");
        var box = wall.AddComponent<BoxCollider>();
        box.size = new Vector3(20, 4, 1);
        // A 20-wide wall halfway between soldier and ally blocks the line, so firing stops.
        wall.transform.position = (ai.transform.position + ally.transform.position) * 0.5f;
        Engine.Run(0.3f);
        Assert.False(ai.fireit);
        Object.Destroy(wall);
        ally.transform.position = ai.transform.position + ai.transform.forward * 30; // beyond sightrange
        Engine.Run(0.3f);
        Assert.False(ai.fireit);
    }

    /// <summary>
    /// The tank tests vary mass and thresh1. Mass picks the death outcome, and thresh1 is 5 for the
    /// engagement test and 0 otherwise. The patrol points sit +6 on x, then a further +6 on z, from
    /// the start.
    /// </summary>
    static enemyhealth TankEnemy(float mass, int thresh1, Vector3 at)
    {
        var go = Body("enemy");
        go.transform.position = at;
        go.AddComponent<Rigidbody>().mass = mass;
        Make("hits", go.transform).AddComponent<ParticleSystem>();
        var e = go.AddComponent<enemyhealth>();
        e.nav = go.AddComponent<NavMeshAgent>();
        e.rb = go.GetComponent<Rigidbody>();
        e.anim = go.GetComponent<Animator>();
        e.box = go.GetComponent<BoxCollider>();
        e.tip = Child(go, "tip", new Vector3(0, 1, 0.8f)).gameObject;
        e.tip2 = e.tip.transform;
        e.fire = Make("fire", go.transform);
        e.tank = Make("hull", go.transform);
        e.exploder = Make("exploder", go.transform);
        e.deathsplat = Make("splat", go.transform);
        e.shell = Engine.Prefab("tankshell");
        e.maintank = go.AddComponent<AudioSource>();
        e.explode = Make("boom", go.transform).AddComponent<AudioSource>();
        e.machinegunau = go.AddComponent<AudioSource>();
        e.patrolpoints = new[] { Make("p0"), Make("p1") };
        e.patrolpoints[0].transform.position = at + new Vector3(6, 0, 0);
        e.patrolpoints[1].transform.position = at + new Vector3(6, 0, 6);
        e.speed = 3; e.startinghealth = 100; e.lowhealth = 30; e.thresh1 = thresh1; e.thresh2 = 0.5f; e.range = 20;
        e.firewait = 1; e.firewait1 = 1; e.lifetime = 1; e.timer = 2; e.hol = 1000;
        return e;
    }

    static GameObject Tank(Vector3 at)
    {
        // The tank target carries a Rigidbody of mass 10, unlike the rock in the damage test.
        var tank = Target("tank", at);
        tank.AddComponent<Rigidbody>().mass = 10;
        return tank;
    }

    [Fact]
    public void ATankEnemyChasesTheTankEngagesOnSightAndShellsItEveryFirewait1()
    {
        // The tank 18 away is inside range 20, so the enemy heads for it, engages and fires. The
        // test expects two shells after 2.1 s with firewait1 1.
        var tank = Tank(new Vector3(0, 0, 18));
        var e = TankEnemy(3, 5, Vector3.zero);
        Engine.Run(2.1f);
        Assert.Equal(tank.transform.position, e.nav.destination);
        Assert.True(e.engage);
        Assert.Equal(2, Named("tankshell(Clone)").Length);
        Assert.True(e.maintank.isPlaying);

        e.currenthealth = 0; // dead: stops where it is and shells no more
        Engine.Step();
        var at = e.transform.position;
        Engine.Run(0.95f);
        Assert.Equal(at, e.transform.position);
        Assert.Equal(2, Named("tankshell(Clone)").Length);
    }

    [Fact]
    public void ATankEnemyPatrolsBetweenTwoPoints()
    {
        // The tank at (-40, 0, -40), about 56.6 away, is beyond range 20, so the enemy patrols
        // instead.
        Tank(new Vector3(-40, 0, -40));
        var e = TankEnemy(3, 0, Vector3.zero);
        Engine.Step();
        // action and action1 index the two patrol points, and the first is the opening
        // destination. Either point is at most about 8.5 away, within reach in 3 s at speed 3;
        // then the destination switches to the second.
        var first = e.patrolpoints[e.action].transform.position;
        var second = e.patrolpoints[e.action1].transform.position;
        Assert.Equal(first, e.nav.destination);
        Engine.Run(3f);
        Assert.True(e.ran);
        Assert.Equal(second, e.nav.destination);
        Assert.False(e.engage);
    }

    [Theory]
    [InlineData(2f)]
    [InlineData(3f)]
    [InlineData(5f)]
    public void ATankEnemyTakesHitsBurnsWhenLowAndDiesByItsMass(float mass)
    {
        Tank(new Vector3(-40, 0, -40));
        var e = TankEnemy(mass, 0, Vector3.zero);
        var rock = Make("rock"); // no rigidbody, in its sight
        rock.AddComponent<BoxCollider>().size = new Vector3(1, 4, 100);
        rock.transform.position = new Vector3(10, 0, 0);
        Engine.Step();
        var at = e.transform.position;
        // 10 damage leaves 90, moves the hit particles to the hit point and leaves the body where
        // it was.
        e.TakeDamage(10, new Vector3(1, 2, 3));
        Assert.Equal(90, e.currenthealth);
        Assert.Equal(new Vector3(1, 2, 3), e.hitParticles.transform.position);
        Assert.Equal(at, e.transform.position);
        Assert.True(e.hitParticles.isPlaying);
        // 70 more brings health to 20, below lowhealth 30, so the fire child turns on.
        e.TakeDamageshell(70);
        Engine.Step();
        Assert.True(e.fire.activeSelf);
        // The last 20 reaches 0. Mass 2 keeps the hull and sets the dead bool, mass 3 hides the
        // hull without an explosion, and mass 5 hides it and plays the explosion. In each case the
        // collider becomes a trigger and the enemy is gone about a second later.
        e.TakeDamageshell(20);
        Engine.Step();
        Assert.Equal(mass != 2, !e.tank.activeSelf);
        Assert.Equal(mass > 4, e.exploder.activeSelf);
        Assert.Equal(mass > 4, e.explode.isPlaying);
        Assert.Equal(mass == 2, e.anim.GetBool("dead"));
        Assert.True(e.box.isTrigger);
        Engine.Run(1.05f);
        Assert.True(e == null);
    }
}
