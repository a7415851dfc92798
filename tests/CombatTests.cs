/*
 * Checks the combat scripts by building small scenes of defenses, enemies, pools and projectiles,
 * moving time on with Engine.Run or Engine.Step, and asserting on health, positions and effect
 * state. Enemy and Defense instantiate TowerDefenseScene prefabs, and Hp reads an enemy's health
 * for the asserts. Engine.Send delivers engine callbacks such as OnParticleCollision by hand.
 * Timings in the asserts follow each script's timers, so a changed timer or damage value shows up
 * as a changed expected number here.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Defenses, unit health, pools and projectiles, enemy guns and support pieces.</summary>
public class CombatTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with a "control" object
    /// holding a moneymanager and a "target" base 50 units down +z.
    /// </summary>
    public CombatTests()
    {
        Make("control", null, "control").AddComponent<moneymanager>();
        Make("base", null, "target").transform.position = new Vector3(0, 0, 50);
    }

    /// <summary>
    /// Health defaults to 1000, so several hits of 25 or 300 leave the enemy alive and the exact
    /// loss can be asserted.
    /// </summary>
    static GameObject Enemy(Vector3 at, int hp = 1000)
    {
        var prefab = TowerDefenseScene.Enemy(1, hp);
        prefab.GetComponent<towerenemynew>().navvellow = prefab.GetComponent<towerenemynew>().navvelhigh = 0; // stands
        return Object.Instantiate(prefab, at, Quaternion.identity);
    }

    /// <summary>
    /// The behavior number picks the weapon the test names describe (1 flamethrower, 4 machine gun,
    /// 5 rocket, 9 missile battery, default 2 gun), and mass 4 is used for healers.
    /// </summary>
    static GameObject Defense(Vector3 at, int behavior = 2, float mass = 1) =>
        Object.Instantiate(TowerDefenseScene.Defense("defense", behavior, mass), at, Quaternion.identity);

    static int Hp(GameObject enemy) => enemy.GetComponent<health>().currenthealth;

    [Theory]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(6)]
    [InlineData(11)]
    [InlineData(12)]
    public void AGunTurnsToTheNearestEnemyAndShootsItEveryRepeattimer(int behavior)
    {
        var gun = Defense(Vector3.zero, behavior).GetComponent<playergunselect>();
        var near = Enemy(new Vector3(6, 0, 0));
        var far = Enemy(new Vector3(-9, 0, 0));
        Engine.Run(2.6f); // found at 0.5, then shots at 1.5 and 2.5
        // The near enemy is 6 away and the far one 9, so the nearer is picked; forward.x above
        // 0.99 means the barrel points within about 8 degrees of +x.
        Assert.Same(near.transform, gun.closestenemy);
        Assert.True(gun.transform.forward.x > 0.99f);
        // Two shots of 25 by 2.6 s give 1000 - 50 = 950.
        Assert.Equal(1000 - 2 * 25, Hp(near));
        Assert.Equal(1000, Hp(far));
        // The shot line is expected to end at x 5.4, short of the enemy's centre at x 6, to one
        // decimal place.
        Assert.Equal(5.4f, gun.gunline.positions[1].x, 1);
        // At 3.1 s, half a second after the last shot, the shot line is expected to be switched
        // off again.
        Engine.Run(0.5f);
        Assert.False(gun.gunline.enabled);
    }

    [Fact]
    public void AGunIgnoresDeadEnemiesAndOnesOutOfRadius()
    {
        var gun = Defense(Vector3.zero).GetComponent<playergunselect>();
        var dead = Enemy(new Vector3(0, 0, 4));
        var outside = Enemy(new Vector3(0, 0, -20));
        // One frame runs first, so the enemy is killed only after the scene has started.
        Engine.Step();
        dead.GetComponent<health>().currenthealth = 0;
        Engine.Run(1.6f);
        // The dead enemy is 4 away and the other 20 away; after 1.6 s neither may be chosen.
        Assert.Null(gun.closestenemy);
        Assert.Equal(1000, Hp(outside));
    }

    [Fact]
    public void AFlamethrowerBurnsOnlyTheEnemyItsFlamesReach()
    {
        var flame = Defense(Vector3.zero, 1).GetComponent<playergunselect>();
        var reached = Enemy(new Vector3(0, 0, 5));
        var other = Enemy(new Vector3(-6, 0, -6));
        // Both enemies take 7 per flame hit, so any damage to the wrong one would show.
        reached.GetComponent<health>().flamedamage = other.GetComponent<health>().flamedamage = 7;
        Engine.Run(2.6f);
        Assert.True(flame.flamethrower.isPlaying);
        // The flame's ray is expected to hit a child collider of the enemy 5 ahead on +z, not the
        // one about 8.5 away behind it.
        Assert.Same(reached.transform, flame.laserhit.collider.transform.parent);
        // The stand-in simulates no particles: as the engine would, each flame that hits the enemy
        // in front of the tip sends it OnParticleCollision.
        Engine.Send(reached, "OnParticleCollision", flame.flamethrower.gameObject);
        Engine.Send(reached, "OnParticleCollision", flame.flamethrower.gameObject);
        // Two collisions at 7 each give 1000 - 14.
        Assert.Equal(1000 - 2 * 7, Hp(reached));
        Assert.Equal(1000, Hp(other));
    }

    [Fact]
    public void ARocketBlowsUpOnItsTarget()
    {
        var rocket = Defense(new Vector3(20, 0, 0), 5).GetComponent<playergunselect>();
        var target = Enemy(new Vector3(20, 0, 5));
        Engine.Run(0.6f);
        // The target 5 ahead takes one 25-point blast by 0.6 s, and the blast effect is moved onto
        // the target's position.
        Assert.Equal(1000 - 25, Hp(target));
        Assert.Equal(target.transform.position, rocket.rocketblow.transform.position);
    }

    [Fact]
    public void AMachineGunSendsAPooledBulletFromItsTip()
    {
        // A pool of one bullet that cannot grow makes an empty GetPooledObject proof that the
        // bullet is in flight.
        var pool = Make("pool").AddComponent<bulletpooler>();
        pool.pooledObject = EngineTests.Bullet();
        pool.pooledAmount = 1;
        pool.willGrow = false;
        var gun = Defense(Vector3.zero, 4).GetComponent<playergunselect>();
        var enemy = Enemy(new Vector3(0, 0, 8));
        Engine.Run(0.52f);
        Assert.Null(pool.GetPooledObject()); // the only bullet is out
        Engine.Run(1f);
        // Bullet damage is 10, as set in EngineTests.Bullet, and the enemy 8 ahead is hit within
        // the next second.
        Assert.Equal(1000 - 10, Hp(enemy));
    }

    [Fact]
    public void AMissileBattery9HitsEachNearerEnemyInOneScan()
    {
        var gun = Defense(Vector3.zero, 9).GetComponent<playergunselect>();
        var a = Enemy(new Vector3(0, 0, 10));
        var b = Enemy(new Vector3(0, 0, 5));
        var c = Enemy(new Vector3(0, 0, 8));
        // One 25-point hit each for a and b shows that an enemy is hit only when it is nearer than
        // the nearest one met so far.
        Engine.Run(0.52f);
        // the scan meets a, then b (nearer), then c (not nearer than b)
        Assert.Equal(1000 - 25, Hp(a));
        Assert.Equal(1000 - 25, Hp(b));
        Assert.Equal(1000, Hp(c));
        Assert.True(gun.boom.isPlaying);
    }

    [Fact]
    public void AHealerHealsOtherUnitsButNotHealers()
    {
        var healer = Defense(Vector3.zero, 2, 4).GetComponent<playergunselect>();
        var other = Defense(new Vector3(3, 0, 0)).GetComponent<playerhealth>();
        var healer2 = Defense(new Vector3(-3, 0, 0), 2, 4).GetComponent<playerhealth>();
        // The first frame runs before the damage, so the heals are measured from 50.
        Engine.Step();
        other.TakeDamage(50);
        healer2.TakeDamage(50);
        Engine.Run(1.6f); // each healer heals at 0.5 and 1.5
        // Both healers heal `other` by 10 at 0.5 s and again at 1.5 s: 50 + 2 × 2 × 10 = 90, while
        // healer2 stays at 50.
        Assert.Equal(50 + 2 * 2 * 10, other.currenthealth);
        Assert.Equal(50, healer2.currenthealth);
    }

    [Fact]
    public void UnitHealthShowsOnItsBarBurnsAndDies()
    {
        var unit = Defense(Vector3.zero);
        var hp = unit.GetComponent<playerhealth>();
        Engine.Step();
        hp.TakeDamage(50);
        // At 50 of 100 the slider shows 50 and the fill has red and green both at 0.5.
        Assert.Equal(50, hp.m_Slider.value);
        Assert.Equal(0.5f, hp.m_FillImage.color.r, 3);
        Assert.Equal(0.5f, hp.m_FillImage.color.g, 3);
        // A particle collision from any object costs 5 (50 to 45) and sets the unit on fire.
        Engine.Send(unit, "OnParticleCollision", Make("flames"));
        Assert.Equal(45, hp.currenthealth);
        Assert.True(hp.onfire);
        // Negative damage heals: 45 + 100 would be 145, and 100 is expected, so health is capped
        // at 100.
        hp.TakeDamage(-100);
        Engine.Step();
        Assert.Equal(100, hp.currenthealth);

        // 100 damage kills; after one frame the death animation, the stopped agent and both
        // effects are expected.
        hp.TakeDamage(100);
        Engine.Step();
        Assert.True(hp.anim.GetBool("Death_b"));
        Assert.Equal(0f, hp.playergunstrag.navagnet.speed);
        Assert.True(hp.boom.isPlaying);
        Assert.True(hp.death.isPlaying);
        // The unit still exists at 1.9 s and is gone by 2.1 s, so it is removed about 2 s after
        // death.
        Engine.Run(1.9f);
        Assert.True(unit != null);
        Engine.Run(0.2f);
        Assert.True(unit == null);
    }

    [Theory]
    [InlineData(typeof(bulletpooler), false)]
    [InlineData(typeof(bulletpooler), true)]
    [InlineData(typeof(enemybulletpooler), false)]
    [InlineData(typeof(enemybulletpooler), true)]
    [InlineData(typeof(rpgpooler), false)]
    [InlineData(typeof(rpgpooler), true)]
    public void PoolsHandOutInactiveCopiesAndGrowOnlyWhenAllowed(System.Type type, bool willGrow)
    {
        var go = Make("pool");
        // The three pool types are handled through dynamic, so pooledObject, pooledAmount and
        // GetPooledObject bind by name at run time and results need a GameObject cast.
        dynamic pool = type == typeof(bulletpooler) ? go.AddComponent<bulletpooler>()
            : type == typeof(enemybulletpooler) ? go.AddComponent<enemybulletpooler>() : (object)go.AddComponent<rpgpooler>();
        var prefab = Engine.Prefab("shell");
        pool.pooledObject = prefab;
        pool.pooledAmount = 2;
        pool.willGrow = willGrow;
        // One frame lets the pool build its copies before the first request.
        Engine.Step();

        GameObject first = pool.GetPooledObject();
        Assert.NotSame(prefab, first);
        Assert.False(first.activeSelf);
        first.SetActive(true);
        ((GameObject)pool.GetPooledObject()).SetActive(true);
        // With both copies active, a third request gives an object only when willGrow is set.
        Assert.Equal(willGrow, (GameObject)pool.GetPooledObject() != null);
        first.SetActive(false);
        // Once `first` is inactive again it is handed back before any grown copy.
        Assert.Same(first, (GameObject)pool.GetPooledObject());
    }

    [Fact]
    public void ABulletDamagesWhatItHitsStopsAndIsResetWhenReused()
    {
        var pool = Make("pool").AddComponent<bulletpooler>();
        pool.pooledObject = EngineTests.Bullet();
        pool.pooledAmount = 1;
        var enemy = Enemy(new Vector3(0, 0, 5));
        var unit = Defense(new Vector3(5, 0, 0));
        // The ally's box is raised to y 1 so the bullet, fired at that height, can reach it.
        var ally = Make("ally", null, "ally");
        ally.AddComponent<BoxCollider>().center = new Vector3(0, 1, 0);
        ally.transform.position = new Vector3(-5, 0, 0);
        Engine.Step();

        GameObject Fire(Vector3 dir)
        {
            var b = bulletpooler.current.GetPooledObject();
            b.transform.position = new Vector3(0, 1, 0);
            b.transform.rotation = Quaternion.LookRotation(dir);
            b.SetActive(true);
            return b;
        }
        var bullet = Fire(Vector3.forward);
        Engine.Run(0.6f);
        // Fired along +z from the origin, the bullet meets the enemy 5 away: 10 damage, speed 0
        // and its visible child hidden.
        Assert.Equal(1000 - 10, Hp(enemy));
        Assert.Equal(0, bullet.GetComponent<bulletmove>().speed);
        Assert.False(bullet.GetComponent<bulletdestroy>().bull.activeSelf);
        Engine.Run(0.75f);
        Assert.False(bullet.activeSelf);

        // With a pool of one, Fire hands out the same bullet again, so `bullet` still refers to it
        // and its reset state is checked.
        Fire(Vector3.right);
        Assert.Equal(10, bullet.GetComponent<bulletmove>().speed);
        Assert.False(bullet.GetComponent<BoxCollider>().isTrigger);
        Assert.True(bullet.GetComponent<bulletdestroy>().bull.activeSelf);
        Engine.Run(1.4f);
        // The unit 5 away on +x loses 10 of its 100.
        Assert.Equal(90, unit.GetComponent<playerhealth>().currenthealth);

        Fire(-Vector3.right);
        Engine.Run(0.6f);
        Assert.Equal(0, bullet.GetComponent<bulletmove>().speed);
    }

    static GameObject Rocket()
    {
        var r = Engine.Prefab("rocket");
        // A trigger collider without gravity lets the rocket fly flat and report overlaps instead
        // of bouncing.
        r.AddComponent<BoxCollider>().isTrigger = true;
        r.AddComponent<Rigidbody>().useGravity = false;
        var move = r.AddComponent<rpgmove>();
        move.speed1 = 10; move.radius = 1;
        move.center = r;
        move.explode = Make("explode", r.transform).AddComponent<ParticleSystem>();
        return r;
    }

    [Fact]
    public void ARocketFliesRightHitsTheNearestUnitOnceAndExplodesOnWalls()
    {
        wavespawner3.waveshow = 5;
        var pool = Make("pool").AddComponent<rpgpooler>();
        pool.pooledObject = Rocket();
        pool.pooledAmount = 1;
        var unit = Defense(new Vector3(6, 0, 0)).GetComponent<playerhealth>();
        var wall = Make("wall", null, "wall");
        wall.AddComponent<BoxCollider>();
        wall.transform.position = new Vector3(-6, 1, 0);
        Engine.Step();

        var rocket = rpgpooler.current.GetPooledObject();
        rocket.transform.position = new Vector3(0, 1, 0);
        rocket.SetActive(true);
        Engine.Run(0.7f);
        // Wave 5 gives 50 + 2 × 5 = 60 damage, so the unit drops to 40.
        Assert.Equal(100 - 60, unit.currenthealth);
        Assert.True(rocket.GetComponent<rpgmove>().explode.isPlaying);
        Engine.Run(0.5f);
        Assert.False(rocket.activeSelf);
        // Half a second later the rocket is inactive and the unit is still at 40, so it was hit
        // once.
        Assert.Equal(40, unit.currenthealth);

        rocket.transform.position = new Vector3(0, 1, 0);
        // Turned 180 degrees, the rocket's right axis points to -x, at the wall 6 away, which
        // stops it without damage.
        rocket.transform.rotation = Quaternion.Euler(0, 180, 0);
        rocket.SetActive(true);
        Engine.Run(0.6f);
        Assert.True(rocket.GetComponent<rpgmove>().done);
        Assert.Equal(0, rocket.GetComponent<rpgmove>().speed);
        Assert.Equal(40, unit.currenthealth);
        Engine.Run(0.5f);
        Assert.False(rocket.activeSelf);

        wavespawner3.waveshow = 7; // reused in a later wave: 50 + 2 x 7
        rocket.transform.position = new Vector3(0, 1, 0);
        rocket.transform.rotation = Quaternion.identity;
        rocket.SetActive(true);
        Engine.Run(0.7f);
        // Wave 7 gives 64, and 40 - 64 = -24 is expected, so this health is not clamped at zero.
        Assert.Equal(40 - 64, unit.currenthealth);
    }

    [Fact]
    public void ARocketWithTwoUnitsInItsRadiusHitsTheNearer()
    {
        var pool = Make("pool").AddComponent<rpgpooler>();
        pool.pooledObject = Rocket();
        pool.pooledAmount = 1;
        var farther = Defense(new Vector3(0, 0, 1.2f)).GetComponent<playerhealth>();
        var nearer = Defense(new Vector3(0, 0, -0.9f)).GetComponent<playerhealth>();
        Engine.Step();
        var rocket = rpgpooler.current.GetPooledObject();
        rocket.transform.position = new Vector3(0, 1, 0);
        rocket.SetActive(true);
        // The units are 1.2 and 0.9 from the rocket; only the nearer loses 50, which fits the wave
        // rule above with waveshow at 0.
        Engine.Run(0.1f);
        Assert.Equal(100, farther.currenthealth);
        Assert.Equal(50, nearer.currenthealth);
    }

    [Fact]
    public void AnEnemyTowerGunFiresOnlyForBehavioursAbove1Not3()
    {
        var shells = Make("shells").AddComponent<enemybulletpooler>();
        shells.pooledObject = Engine.Prefab("shell");
        shells.pooledAmount = 1;
        var unit = Defense(new Vector3(0, 0, 6)).GetComponent<playerhealth>();
        var towers = new defenseshoot[3];
        for (int i = 0; i < 3; i++)
        {
            // Towers 0 and 2 get behaviour 2 and tower 1 behaviour 3; tower 2 alone gets enemygun
            // 2.
            var prefab = TowerDefenseScene.Enemy(i == 1 ? 3 : 2);
            prefab.GetComponent<towerenemynew>().navvelhigh = prefab.GetComponent<towerenemynew>().navvellow = 0;
            prefab.GetComponent<towerenemynew>().radius = 0;
            var gun = towers[i] = prefab.AddComponent<defenseshoot>();
            gun.tip = gun.tip2 = Make("tip", prefab.transform).transform;
            gun.tip.localPosition = new Vector3(0, 1, 0.6f);
            gun.gunline = prefab.AddComponent<LineRenderer>();
            gun.muzzleflash = Make("flash", prefab.transform).AddComponent<ParticleSystem>();
            gun.gunshoot = prefab.AddComponent<AudioSource>();
            gun.firewait = 1; gun.firetime = 1; gun.laserrange = 10; gun.enemydamage = 7; gun.enemygun = i == 2 ? 2 : 1;
            // The towers sit 0.01 apart, so all three are about 6 from the unit, and towers[i] is
            // switched from the prefab's component to the instance's.
            towers[i] = Object.Instantiate(prefab, new Vector3(0, 0, -i * 0.01f), Quaternion.identity).GetComponent<defenseshoot>();
        }
        Engine.Run(2.1f);
        // With firewait and firetime of 1, shots land at about 1 and 2 s, so only tower 0's two
        // 7-point hits count.
        Assert.Equal(100 - 2 * 7, unit.currenthealth); // only the laser gun of behaviour 2 hurts
        var fired = Named("shell(Clone)");
        Assert.Equal(2, fired.Length); // one shell a shot from gun 2
        Assert.Equal(towers[2].tip2.position, fired[0].transform.position);
        Assert.Equal(2, towers[2].muzzleflash.playCount);
        Assert.Equal(0, towers[1].muzzleflash.playCount);
    }

    [Fact]
    public void ATruckTurnsItsBackToTheNearestUnitAndShootsAlongItsTipsRightAxis()
    {
        var unit = Defense(new Vector3(0, 0, 8)).GetComponent<playerhealth>();
        var truck = Make("truck");
        var shoot = truck.AddComponent<truckshoot>();
        shoot.tip = Make("tip", truck.transform).transform;
        shoot.tip.localPosition = new Vector3(0, 1, 0);
        // After the truck turns to yaw 180, the tip's yaw is 180 + 90 = 270 and its right axis is
        // (0, 0, 1), pointing back at the unit.
        shoot.tip.localRotation = Quaternion.Euler(0, 90, 0);
        shoot.center = truck;
        shoot.radius = 12; shoot.rotationSpeed = 10; shoot.firetime = 1; shoot.laserrange = 15; shoot.enemydamage = 9;
        shoot.gunline = truck.AddComponent<LineRenderer>();
        shoot.muzzleflash = truck.AddComponent<ParticleSystem>();
        shoot.shell = truck.AddComponent<AudioSource>();
        Engine.Run(2.1f);
        Assert.True(truck.transform.forward.z < -0.99f);
        Assert.Equal(100 - 2 * 9, unit.currenthealth); // shots at 1 and 2
    }

    [Fact]
    public void RadarPlaysItsSoundEveryRepeat()
    {
        var sound = Make("radar").AddComponent<playradar>();
        sound.radar = sound.gameObject.AddComponent<AudioSource>();
        sound.repeat = 1;
        Engine.Run(3.05f);
        // Three plays in 3.05 s with a repeat of 1 means plays at 1, 2 and 3 s and none at the
        // start.
        Assert.Equal(3, sound.radar.playCount);
    }

    [Fact]
    public void C4DamagesTheFirstHitboxOnceAndIsRemoved()
    {
        var enemy = Enemy(new Vector3(1, 0, 0));
        var c4 = Make("c4");
        var blow = c4.AddComponent<c4blowup>();
        blow.c4Damage = 300; blow.c4repeat = 0.5f; blow.timer = 1; blow.radius = 3; blow.center = c4;
        blow.blowup = c4.AddComponent<ParticleSystem>();
        Engine.Run(2f);
        // The enemy 1 away is inside the radius of 3, yet after 2 s it has lost 300 only once, and
        // the c4 object is gone.
        Assert.Equal(1000 - 300, Hp(enemy));
        Assert.True(c4 == null);
    }

    [Fact]
    public void AGrenadeIsThrownOnScheduleAndExplodesOnTheGroundHurtingNearbyEnemies()
    {
        var ground = Make("ground", null, "ground");
        // The ground box spans y -1 to 0, so its top face is at ground level.
        ground.AddComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
        ground.GetComponent<BoxCollider>().size = new Vector3(50, 1, 50);
        var near = Enemy(new Vector3(2, 0, 0));
        var far = Enemy(new Vector3(12, 0, 0));
        var grenade = Engine.Prefab("grenade");
        grenade.AddComponent<BoxCollider>().isTrigger = true;
        grenade.AddComponent<Rigidbody>();
        var smoke = grenade.AddComponent<startsmoke>();
        smoke.rbside = Make("above", grenade.transform);
        smoke.rbside.transform.localPosition = new Vector3(0, 1, 0);
        smoke.expfor = 1000; smoke.radius = 4; smoke.donetime = 2; smoke.grenadedamage = 40;
        smoke.explode = grenade.AddComponent<ParticleSystem>();
        var soldier = Make("soldier");
        soldier.AddComponent<Animator>();
        var thrower = soldier.AddComponent<throwGrenade>();
        thrower.grenade = grenade; thrower.throwtime = 10; thrower.donetime = 1;
        thrower.hand = Make("hand", soldier.transform).transform;
        thrower.hand.localPosition = new Vector3(0, 1.5f, 0);
        var bush = Make("bush"); // a trigger the grenade starts in: no damage before it lands
        var leaves = bush.AddComponent<BoxCollider>();
        leaves.isTrigger = true; leaves.size = new Vector3(2, 1, 2); leaves.center = new Vector3(0, 1.5f, 0);

        Engine.Run(3.4f);
        Assert.True(thrower.anim.GetBool("throw"));
        // By 3.4 s the throw animation has started but no grenade exists; one appears before 3.9
        // s.
        Assert.Empty(Named("grenade(Clone)"));
        Engine.Run(0.5f);
        var thrown = Named("grenade(Clone)")[0];
        Assert.True(thrown.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(Vector3.zero, thrown.GetComponent<Rigidbody>().velocity);
        // The enemy 2 away is inside the radius of 4 and loses 40; the one 12 away is untouched.
        Assert.Equal(1000 - 40, Hp(near));
        Assert.Equal(1000, Hp(far));
        Engine.Run(2.1f);
        // The landed grenade is removed within the following 2.1 s, with donetime set to 2.
        Assert.True(thrown == null);
    }

    [Fact]
    public void AFuelTruckPaysOnceWhenItReachesItsTarget()
    {
        Engine.Step();
        moneymanager.currentmoney = 100;
        // The depot is 6 away and the agent moves at 4, so it comes within the threshold of 1
        // after 5 / 4 = 1.25 s.
        Make("depot", null, "target2").transform.position = new Vector3(0, 0, 6);
        var truck = Make("fueltruck");
        var fuel = truck.AddComponent<fueltruckbehavior>();
        fuel.agent = truck.AddComponent<NavMeshAgent>();
        fuel.agent.speed = 4; fuel.threshold = 1; fuel.moneyup = 50;
        Engine.Run(1f);
        Assert.Equal(100, moneymanager.currentmoney);
        Engine.Run(1f);
        // The payment of 50 lands once, between 1 and 2 s, and the truck is removed.
        Assert.Equal(150, moneymanager.currentmoney);
        Assert.True(truck == null);
    }

    [Fact]
    public void AnAc130StrikeSpawnsWithACooldownOrbitsAndLeaves()
    {
        var plane = Engine.Prefab("ac130");
        var orbit = plane.AddComponent<RotateAround>();
        orbit.Ac130 = plane; orbit.speed = 90;
        orbit.Holder = Make("holder").transform;
        plane.AddComponent<destroyac130>().timer2 = 3;
        var spawner = Make("strike").AddComponent<spawnac130>();
        spawner.ac130 = plane; spawner.timerit = 5;
        spawner.spot = Make("spot").transform;
        spawner.spot.position = new Vector3(10, 20, 0);
        spawner.buttoncolor = Make("button").AddComponent<Image>();
        Engine.Step();

        spawner.spawnit();
        // The second call falls in the cooldown, so only one plane appears.
        spawner.spawnit();
        Engine.Run(1f);
        var planes = Named("ac130(Clone)");
        Assert.Single(planes);
        // During the cooldown the button's red channel is expected at 100/255.
        Assert.Equal(100f / 255f, spawner.buttoncolor.color.r, 3);
        var p = planes[0].transform.position;
        Assert.Equal(10f, new Vector2(p.x, p.z).magnitude, 2);
        // The spot is 10 from the holder in the x-z plane, and 90 degrees per second for 1 s turns
        // it from (10, 0) to z = -10.
        Assert.Equal(-10f, p.z, 0); // a quarter turn about the holder
        Engine.Run(2.1f);
        // The plane is gone by 3.1 s, after timer2 of 3.
        Assert.True(planes[0] == null);
        Engine.Run(2f);
        // At 5.1 s, past timerit of 5, the button's red channel is back to 1 and spawning works
        // again.
        Assert.Equal(1f, spawner.buttoncolor.color.r, 3);
        spawner.spawnit();
        Engine.Step();
        Assert.Single(Named("ac130(Clone)"));
    }
}
