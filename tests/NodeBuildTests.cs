/*
 * Drives the tower-defense build flow with scripted touches seen through a top-down camera.
 * BuildMode wires a buildmanager to the camera, a tent and a two-point path, and gives every
 * turretBlueprint field of a shop its own prefab. Spot adds an invisible Node that a touch can
 * land on. Each build test calls a shop method, then ends a touch over the spot and checks what is
 * spawned, where it walks and what the Node records. The remaining tests check Node highlighting,
 * the one-frame cubecontroller highlight and Turret aiming and firing on their own.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Node build mode: shop, buildmanager, Node, cubecontroller and Turret.</summary>
public class NodeBuildTests : SceneTest
{
    /// <summary>
    /// The BoxCollider lets a touch land on the spot. The renderer starts disabled so the build
    /// test can see it switched on once a unit is placed there.
    /// </summary>
    static GameObject Spot(Vector3 at)
    {
        var spot = Make("spot", null, "spot", 1);
        spot.transform.position = at;
        spot.AddComponent<BoxCollider>();
        spot.AddComponent<MeshRenderer>().enabled = false;
        spot.AddComponent<Node>();
        return spot;
    }

    // A unit walks from the tent by its two waypoints to the spot it was built for (points[2]).
    static GameObject Unit(string name, Transform[] path)
    {
        // The clone takes the name "<name>(Clone)", which is how the first test tells units apart.
        // The third point stays null until a build fills it.
        var unit = Engine.Prefab(name);
        var ai = unit.AddComponent<playerai>();
        ai.nav = unit.AddComponent<NavMeshAgent>();
        ai.points = new[] { path[0], path[1], null };
        return unit;
    }

    (buildmanager, shop) BuildMode()
    {
        // The tent at (-10, 0, -10) is where built units appear, and point1 sits at (-10, 0, 0).
        // point2 keeps the position Make gives it.
        var cam = TowerDefenseScene.TopCamera();
        var manager = Make("buildmanager").AddComponent<buildmanager>();
        manager.cam = cam; manager.distance = 100;
        manager.tent = Make("tent").transform;
        manager.tent.position = new Vector3(-10, 0, -10);
        var path = new[] { Make("point1").transform, Make("point2").transform };
        path[0].position = new Vector3(-10, 0, 0);
        var shop = Make("shop").AddComponent<shop>();
        // Reflection gives every turretBlueprint field of shop its own prefab, named after the
        // field, all costing 10. This lets each purchase be mapped to a distinct unit.
        foreach (var f in typeof(shop).GetFields())
            if (f.FieldType == typeof(turretBlueprint)) f.SetValue(shop, new turretBlueprint { prefab = Unit(f.Name, path), cost = 10 });
        Engine.Step();
        return (manager, shop);
    }

    [Fact]
    public void EachShopItemHandsItsOwnBlueprintToTheBuildManager()
    {
        var (manager, shop) = BuildMode();
        var spot = Spot(new Vector3(5, 0, 5));
        Engine.Step();
        var built = new HashSet<string>();
        int handlers = 0;
        // Public, Instance and DeclaredOnly together restrict this to the shop's own public
        // instance methods, leaving out inherited ones. Each is invoked with no arguments, so each
        // must be a parameterless handler.
        foreach (var m in typeof(shop).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            handlers++;
            m.Invoke(shop, null);
            // A build turns no false, as the next test shows. Setting it back to true before each
            // touch makes the same spot buildable again for the next handler.
            spot.GetComponent<Node>().no = true;
            var p = ScreenOf(5, 5);
            Touch(TouchPhase.Ended, p.x, p.y);
            // The first playerai whose name is not yet recorded is the unit this handler produced.
            // A handler that reused an earlier blueprint would only add a duplicate name, Find
            // would return null, and the NotNull check would fail.
            var unit = System.Array.Find(All<playerai>(), u => !built.Contains(u.name));
            Assert.NotNull(unit);
            built.Add(unit.name);
        }
        // 27 handlers and 27 distinct unit names: the test requires every public shop method to
        // pick a different blueprint.
        Assert.Equal(27, handlers);
        Assert.Equal(27, built.Count);
    }

    [Fact]
    public void ATouchEndingOnAFreeSpotBuildsThereOnceAndHoldingSetsHover()
    {
        var (manager, shop) = BuildMode();
        var spot = Spot(new Vector3(5, 0, 5));
        var node = spot.GetComponent<Node>();
        Engine.Step();
        var p = ScreenOf(5, 5);
        Touch(TouchPhase.Ended, p.x, p.y); // no blueprint chosen yet: nothing is built
        Assert.Empty(All<playerai>());
        // A fresh Node reports no as true, and nothing is logged as an error.
        Assert.True(node.no);
        Assert.DoesNotContain(Debug.log, l => l.StartsWith("Error"));

        // After selectmg, a held (Moved) touch marks the spot as hovered before anything is built.
        shop.selectmg();
        Touch(TouchPhase.Moved, p.x, p.y);
        Assert.True(node.hover);

        // Ending the touch builds one unit from the mg blueprint at the tent position and sets its
        // last point to this spot. It also reveals the spot's renderer and clears both Node flags.
        Touch(TouchPhase.Ended, p.x, p.y);
        var units = All<playerai>();
        Assert.Single(units);
        Assert.Equal("mg(Clone)", units[0].name);
        Assert.Equal(manager.tent.position, units[0].transform.position);
        Assert.Same(spot.transform, units[0].points[2]);
        Assert.True(spot.GetComponent<MeshRenderer>().enabled);
        Assert.False(node.no);
        Assert.False(node.hover);

        // A second touch on the same spot spawns nothing and logs alreadybuilt.
        Touch(TouchPhase.Ended, p.x, p.y);
        Assert.Single(All<playerai>());
        Assert.Contains("alreadybuilt", Debug.log);
    }

    [Fact]
    public void ABuiltUnitWalksFromTheTentByItsPointsToItsOwnSpot()
    {
        var (manager, shop) = BuildMode();
        var spots = new[] { Spot(new Vector3(5, 0, 5)), Spot(new Vector3(-5, 0, 8)) };
        Engine.Step();
        foreach (var spot in spots)
        {
            shop.selectmg();
            // Each spot gets its own selectmg before its touch, so two units are built.
            var p = ScreenOf(spot.transform.position.x, spot.transform.position.z);
            Touch(TouchPhase.Ended, p.x, p.y);
        }
        var units = All<playerai>();
        var first = units[0];
        int reached = 0; // how many of the first unit's points it has come within 1 of, in order
        for (int i = 0; i < 500; i++)
        {
            Engine.Step();
            // Points are checked in order: points[1] counts only after points[0] has been reached
            // within 1 unit. The 500 steps are the time allowed for both walks to finish.
            if (reached < 2 && Vector3.Distance(first.transform.position, first.points[reached].position) <= 1) reached++;
        }
        Assert.Equal(2, reached);
        Assert.Equal(2, units.Length);
        // Each unit ends exactly on its own spot, so each agent kept the points[2] it was built
        // with.
        Assert.Equal(spots[0].transform.position, first.transform.position);
        Assert.Equal(spots[1].transform.position, units[1].transform.position);
    }

    [Fact]
    public void NothingIsBuiltWhileThePointerIsOverUi()
    {
        var (manager, shop) = BuildMode();
        Spot(new Vector3(5, 0, 5));
        Engine.Step();
        shop.selectmg();
        // EventSystem.current is shared scene state. The finally resets it even if the touch
        // throws, so later tests do not see the pointer over UI.
        EventSystem.current.pointerOverUI = true;
        try
        {
            var p = ScreenOf(5, 5);
            Touch(TouchPhase.Ended, p.x, p.y);
        }
        finally { EventSystem.current.pointerOverUI = false; }
        Assert.Empty(All<playerai>());
        Assert.Contains("uihover", Debug.log);
    }

    [Fact]
    public void NodeHighlightsTheTaggedNodeUnderAHeldTouch()
    {
        // The Node sits on its own object. The highlighted object is a separate one tagged Node on
        // layer 14, lying under ScreenOf(0, 0).
        TowerDefenseScene.TopCamera();
        var node = Make("spot").AddComponent<Node>();
        node.maxdistance = 100;
        node.highlightcolor = Color.red;
        var tagged = Make("node", null, "Node", 14);
        tagged.AddComponent<BoxCollider>();
        var rend = tagged.AddComponent<MeshRenderer>();
        Engine.Step();
        var p = ScreenOf(0, 0);
        // A Began touch leaves the material's default color, with green at 1. Only a Stationary,
        // held touch switches it to highlightcolor red.
        Touch(TouchPhase.Began, p.x, p.y);
        Assert.Equal(1f, rend.material.color.g);
        Touch(TouchPhase.Stationary, p.x, p.y);
        Assert.Equal(0f, rend.material.color.g);
        Assert.Equal(1f, rend.material.color.r);
    }

    [Fact]
    public void ACubeHighlightLastsOneFrame()
    {
        var cube = Make("cube");
        var rend = cube.AddComponent<MeshRenderer>();
        var c = cube.AddComponent<cubecontroller>();
        c.highlightcolor = Color.red; c.regularcolor = Color.white;
        Engine.Step();
        // highlight turns the cube red at once, and the next Step restores regularcolor white.
        // unhighlight called straight after highlight restores white without waiting a frame.
        c.highlight();
        Assert.Equal(0f, rend.material.color.g);
        Engine.Step();
        Assert.Equal(1f, rend.material.color.g);
        c.highlight();
        c.unhighlight();
        Assert.Equal(1f, rend.material.color.g);
    }

    /// <summary>
    /// firePoint and gunend are one transform, a child of partToRotate at local (0, 1, 1), so shots
    /// start from the turning head. fireRate 2 means 0.5 s between shots, and the test name ties
    /// firing to the Rigidbody mass.
    /// </summary>
    static Turret MakeTurret(bool laser, float mass)
    {
        var go = Make("turret");
        go.AddComponent<Rigidbody>().mass = mass;
        var t = go.AddComponent<Turret>();
        t.nav = go.AddComponent<NavMeshAgent>();
        t.muzzleflash = Make("flash", go.transform);
        t.partToRotate = Make("head", go.transform).transform;
        t.firePoint = t.gunend = Make("gunend", t.partToRotate).transform;
        t.gunend.localPosition = new Vector3(0, 1, 1);
        t.useLaser = laser; t.range = 10; t.fireRate = 2; t.turnSpeed = 1000;
        t.lineRenderer = go.AddComponent<LineRenderer>();
        t.lineRenderer.enabled = false;
        t.impactEffect = Make("impact").AddComponent<ParticleSystem>();
        t.impactLight = go.AddComponent<Light>();
        return t;
    }

    static GameObject Target(Vector3 at)
    {
        var e = Make("enemy", null, "enemy");
        e.transform.position = at;
        return e;
    }

    [Fact]
    public void ALaserTurretAimsAtTheNearestEnemyInRangeAndStopsWhenItIsGone()
    {
        var t = MakeTurret(true, 1);
        // This enemy is 20 away, outside range 10. The one at (6, 3, 0) is about 6.7 away, so it
        // becomes the target.
        Target(new Vector3(0, 0, -20));
        var near = Target(new Vector3(6, 3, 0));
        Engine.Run(0.3f);
        // Facing +x gives a yaw of 90. Pitch stays 0 although the target is 3 units up, so only
        // the vertical axis turns.
        Assert.Equal(90f, t.partToRotate.rotation.eulerAngles.y, 1);
        Assert.Equal(0f, t.partToRotate.rotation.eulerAngles.x, 1);
        Assert.True(t.lineRenderer.enabled);
        Assert.True(t.impactLight.enabled);
        Assert.Equal(near.transform.position, t.lineRenderer.positions[1]);
        // The impact effect is expected exactly 1 unit from the target's position.
        Assert.Equal(1f, (t.impactEffect.transform.position - near.transform.position).magnitude, 3);
        // Destroying the only target in range turns off the line, the particles and the light
        // within 0.1 s.
        Object.Destroy(near);
        Engine.Run(0.1f);
        Assert.False(t.lineRenderer.enabled);
        Assert.False(t.impactEffect.isPlaying);
        Assert.False(t.impactLight.enabled);
    }

    [Theory]
    [InlineData(2, 2)]
    [InlineData(1, 0)]
    public void ABulletTurretFiresPooledBulletsAtFireRateOnlyWithMass2Or4(float mass, int shots)
    {
        // Turret bullets come from this pool of five and are counted by clone name.
        var pool = Make("pool").AddComponent<bulletpooler>();
        pool.pooledObject = Engine.Prefab("bullet");
        pool.pooledAmount = 5;
        var t = MakeTurret(false, mass);
        // The target is 8 away, inside range 10. Mass 2 gives two shots in 0.95 s, while mass 1
        // gives none and leaves the muzzle flash off.
        Target(new Vector3(0, 0, 8));
        Engine.Run(0.95f); // target found at once, shots at once and 0.5 s later
        var fired = Named("bullet(Clone)");
        Assert.Equal(shots, fired.Length);
        if (shots > 0) Assert.Equal(t.gunend.position, fired[0].transform.position);
        Assert.Equal(shots > 0, t.muzzleflash.activeSelf);
    }
}
