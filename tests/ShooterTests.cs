/*
 * Checks the joystick-shooter scripts by setting named input axes or calling their button methods,
 * running the scene for fixed spans and reading back rigidbody velocity, animator parameters,
 * audio and particle state and bullet clones. Soldier, Pool and Rifle build small rigs whose tiers
 * and timings make each expected value traceable. Velocities come from the threshold bands, shot
 * counts from firetime and bulco, and reload and shell timing from reloadthresh and shellfall1.
 * The obstacle test rearranges one rock several times inside a 3 by 3 area.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Joystick shooter: movement, aim, guns, obstacles, soldier AIs; the tank-mode enemy.</summary>
public class ShooterTests : SceneTest
{
    /// <summary>
    /// Three bands per axis: magnitudes past 0.2, 0.5 and 0.8 select speed 1, 2 or 3 on that axis
    /// alone. Gravity is off so the velocity stays flat.
    /// </summary>
    static stickmover Soldier()
    {
        var go = Make("soldier");
        go.AddComponent<Rigidbody>().useGravity = false;
        Make("model", go.transform).AddComponent<Animator>();
        var s = go.AddComponent<stickmover>();
        s.soldier = go.transform;
        s.slowthresh = 0.2f; s.mediumthresh = 0.5f; s.fastthresh = 0.8f;
        s.xslow = 1; s.xmedium = 2; s.xfast = 3; s.zslow = 1; s.zmedium = 2; s.zfast = 3;
        s.normalizer = 1; s.heightnorm = 0.5f; s.heightnorm2 = 0.2f; s.velthresh1 = 0.5f;
        s.suttlehomag = 0.1f; s.suttleupmag = 0.1f; s.turnnorm = 0.5f; s.upnorm = 0.5f; s.goup = 0.3f;
        return s;
    }

    [Fact]
    public void TheJoystickSetsTheSoldiersVelocityFromItsTiersAndTurnsHerThatWay()
    {
        var s = Soldier();
        // 0.9 is above fastthresh 0.8, so x takes xfast 3, and 0.6 lies between 0.5 and 0.8, so z
        // takes zmedium 2. That gives velocity (3, 0, 2), facing along it, with Speed_f at its
        // length of about 3.606.
        Input.SetAxis("Horizontal", 0.9f);
        Input.SetAxis("Vertical", 0.6f);
        Input.SetAxis("hor", 1f);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(3, 0, 2), s.rb.velocity);
        Assert.Equal(new Vector3(3, 0, 2).normalized, s.transform.forward);
        Assert.Equal(new Vector3(3, 0, 2).magnitude, s.anim.GetFloat("Speed_f"), 3);
        Assert.Equal(1.1f, s.anim.GetFloat("Body_Horizontal_f"), 3);

        // -0.3 falls in the slow band and -0.9 in the fast one, and the signs carry over, giving
        // (-1, 0, -3).
        Input.SetAxis("Horizontal", -0.3f);
        Input.SetAxis("Vertical", -0.9f);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(-1, 0, -3), s.rb.velocity);
        Assert.Equal(new Vector3(-1, 0, -3).normalized, s.transform.forward);

        Input.SetAxis("Horizontal", 0f); // one axis at rest
        Input.SetAxis("Vertical", -0.9f);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(0, 0, -1), s.transform.forward);
        Assert.DoesNotContain(Debug.log, l => l.StartsWith("Error"));

        // Both 0.1 and -0.1 are below slowthresh 0.2, so the soldier stops.
        Input.SetAxis("Horizontal", 0.1f);
        Input.SetAxis("Vertical", -0.1f);
        Engine.Run(0.1f);
        Assert.Equal(Vector3.zero, s.rb.velocity);
        Engine.Step();
        Assert.Equal(0.5f - 0.1f, s.anim.GetFloat("Body_Vertical_f"), 3);
    }

    [Fact]
    public void CrouchTogglesAndJumpRaisesAndLowers()
    {
        var s = Soldier();
        Engine.Step();
        // Each crouch call flips Crouch_b. jump sets Jump_b and jumpend clears it.
        s.crouch();
        Assert.True(s.anim.GetBool("Crouch_b"));
        s.crouch();
        Assert.False(s.anim.GetBool("Crouch_b"));
        s.jump();
        Assert.True(s.anim.GetBool("Jump_b"));
        s.jumpend();
        Assert.False(s.anim.GetBool("Jump_b"));
    }

    [Fact]
    public void GunAimReadsTheAimAxes()
    {
        var aim = Make("gun").AddComponent<GunAim>();
        Input.SetAxis("hor", -0.4f);
        Input.SetAxis("ver", 0.7f);
        Engine.Run(0.04f);
        Assert.Equal(-0.4f, aim.turn);
        Assert.Equal(0.7f, aim.up);
    }

    /// <summary>
    /// Builds a pool of twenty bullet clones by default, of the enemy or the player kind. Shots are
    /// then counted by the clones' name.
    /// </summary>
    static GameObject Pool(bool enemy, int amount = 20)
    {
        var go = Make("pool");
        var prefab = Engine.Prefab("bullet");
        if (enemy) { var p = go.AddComponent<enemybulletpooler>(); p.pooledObject = prefab; p.pooledAmount = amount; }
        else { var p = go.AddComponent<bulletpooler>(); p.pooledObject = prefab; p.pooledAmount = amount; }
        return go;
    }

    static int Fired() => Named("bullet(Clone)").Length;

    /// <summary>
    /// A one-barrel rifle with one tip, sound, flash and laser sight, firing every 0.1 s from a
    /// magazine of 5 and reloading 1 s after it empties. The tip at local (0, 1, 1) is where
    /// bullets appear and where the laser sight starts.
    /// </summary>
    static shootclass Rifle()
    {
        Pool(false);
        var go = Make("rifle");
        go.AddComponent<Animator>();
        var g = go.AddComponent<shootclass>();
        var tip = Make("tip", go.transform);
        tip.transform.localPosition = new Vector3(0, 1, 1);
        g.tip = tip.transform; g.tips = new[] { tip };
        g.cal = new[] { go.AddComponent<AudioSource>() };
        g.shell = new[] { go.AddComponent<AudioSource>() };
        g.muzzleflash = new[] { go.AddComponent<ParticleSystem>() };
        g.lasersight = new[] { go.AddComponent<LineRenderer>() };
        g.firetime = 0.1f; g.bulco = 5; g.reloadthresh = 1; g.laserrange = 20; g.shellfall1 = 0.5f;
        return g;
    }

    [Fact]
    public void HeldFireShootsEveryFiretimeUntilTheMagazineIsEmptyThenReloads()
    {
        var g = Rifle();
        Engine.Step();
        g.fireup();
        // 0.35 s of held fire covers three 0.1 s periods: three bullets out and two left of five.
        Engine.Run(0.35f);
        Assert.Equal(3, Fired());
        Assert.Equal(2, g.bulletcount);
        Assert.Equal(g.tip.position, Named("bullet(Clone)")[0].transform.position);
        // 0.5 s more empties the magazine, which starts the reload.
        Engine.Run(0.5f);
        Assert.Equal(5, Fired());
        Assert.Equal(0, g.bulletcount);
        Assert.True(g.anim.GetBool("Reload_b"));
        g.fireend();
        Assert.False(g.anim.GetBool("Shoot_b"));
        Engine.Run(0.55f); // emptied at 0.5 s: the reload ends reloadthresh later
        Assert.Equal(0, g.bulletcount);
        // Emptied at 0.5 s after fireup, the reload ends at 1.5 s. The runs reach 0.85 + 0.55 =
        // 1.4 s, still empty, then 1.55 s, refilled to bulco 5.
        Engine.Run(0.15f);
        Assert.Equal(5, g.bulletcount);
        Assert.False(g.anim.GetBool("Reload_b"));
        Assert.False(g.shell[0].isPlaying); // the shell sound trailed for shellfall1 after release
    }

    [Fact]
    public void QuickshotFiresOnceAtOnceAndTheLaserSightStopsAtTheFirstHit()
    {
        var g = Rifle();
        Engine.Step();
        g.quickshot();
        Assert.Equal(1, Fired());
        Assert.Equal(4, g.bulletcount);
        Engine.Step();
        // With nothing hit, the sight reaches laserrange 20 past the tip at z 1 and ends at z 21.
        // The wall centred at z 10 with depth 1 stops it at its near face, z 9.5.
        Assert.Equal(21f, g.lasersight[0].positions[1].z, 3);
        var wall = Make("wall");
        wall.AddComponent<BoxCollider>();
        wall.transform.position = new Vector3(0, 1, 10);
        Engine.Step();
        Assert.Equal(9.5f, g.lasersight[0].positions[1].z, 3);
    }

    [Fact]
    public void TheMachineGunFiresItsAmmoFromTheTaggedTipWhileHeldAndItsShellsTrailAfter()
    {
        // Bullets are expected at this tagged object's position although it is never assigned to
        // the gun.
        var tip = Make("muzzle", null, "tip");
        tip.transform.position = new Vector3(2, 1, 0);
        var go = Make("machinegun");
        go.AddComponent<AudioSource>();
        var mg = go.AddComponent<firemachinegun>();
        mg.bullet = Engine.Prefab("bullet");
        mg.shell = Make("shells").AddComponent<AudioSource>();
        mg.shoot = go.AddComponent<Animator>();
        mg.ammocount = Make("ammo").AddComponent<Text>();
        mg.firetime = 0.2f; mg.bulco = 5; mg.shellfall1 = 0.5f;
        Engine.Step();
        mg.fireup();
        Engine.Run(0.5f);
        // firetime 0.2 over 0.5 s fires two rounds, leaving 5 - 2 = 3 on the ammo text.
        Assert.Equal(2, Fired());
        Assert.Equal(tip.transform.position, Named("bullet(Clone)")[0].transform.position);
        Assert.Equal("3", mg.ammocount.text);
        Assert.True(mg.cal.isPlaying);
        Engine.Run(1.2f); // time for 8 rounds in all
        // The magazine of 5 caps the count, so the text reads 0.
        Assert.Equal(5, Fired());
        Assert.Equal("0", mg.ammocount.text);
        mg.fireend();
        Engine.Run(0.3f);
        Assert.False(mg.cal.isPlaying);
        // After release the firing sound stops while the shell sound runs on for shellfall1 0.5 s.
        // It is still playing at 0.3 s and silent by 0.6 s, with no further rounds.
        Assert.True(mg.shell.isPlaying);
        Engine.Run(0.3f);
        Assert.False(mg.shell.isPlaying);
        Assert.Equal(5, Fired());
    }

    [Fact]
    public void ObstaclesArePlacedWithinTheirAreaAndRearrangedOffTheOldOnes()
    {
        var rock = Engine.Prefab("rock");
        // A unit-sized collider lets the test compare each new rock's bounds with the previous
        // rock's.
        rock.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        var setup = Make("setup").AddComponent<obstaclesetup>();
        setup.obstacles = new[] { rock };
        // spawnValues of 1.5 on x and z keep each placement within [-1.5, 1.5] on both axes.
        setup.spawnValues = new Vector3(1.5f, 0, 1.5f);
        setup.hazardCount = 1;
        Engine.Step();
        Assert.Single(Named("rock(Clone)"));
        for (int i = 0; i < 6; i++)
        {
            var old = setup.obstaclehold[0];
            // Each ReArrange places a new rock instead of moving the old one, so obstaclehold[0]
            // changes and the clone count grows to 1 + 6 = 7.
            setup.ReArrange();
            var placed = setup.obstaclehold[0];
            Assert.NotSame(old, placed);
            Assert.False(placed.GetComponent<BoxCollider>().bounds.Intersects(old.GetComponent<BoxCollider>().bounds));
            Assert.InRange(placed.transform.position.x, -1.5f, 1.5f);
            Assert.InRange(placed.transform.position.z, -1.5f, 1.5f);
        }
        Assert.Equal(7, Named("rock(Clone)").Length);
    }
}
