/*
 * Assembles one playable scene from GameObjects and the game's scripts, setting by hand the fields
 * an editor would otherwise fill. Build makes the camera, ground and base, then a control object
 * carrying moneymanager, wavespawner3 and touchspawn. Enemy and Defense make templates kept out of
 * the scene with Engine.Prefab, so only their clones are found by tag or get callbacks. Build runs
 * outside a frame, so none of these scripts gets Awake or Start until the host's first
 * Engine.Step.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds the tower-defense scene from the game's own scripts, filling the fields the Inspector would.
/// Camera 40 above the ground looking down; enemies spawn at z -20 and walk to the base at z 20.
/// </summary>
public class TowerDefenseScene
{
    public GameObject control, ground, baseTarget, enemyPrefab;
    public touchspawn touchspawn;
    public moneymanager money;
    public wavespawner3 waves;
    public Camera camera;

    /// <summary>
    /// Each object enters the scene as soon as it is made. The parent setter keeps the world
    /// position, so the local position and rotation are zeroed afterwards to put the child exactly
    /// on its parent's origin.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name);
        go.tag = tag; go.layer = layer;
        if (parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; }
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center; box.size = size;
        return box;
    }

    /// <summary>An enemy as towerenemynew expects it: health, agent, animator, rigidbody, hitbox child.</summary>
    public static GameObject Enemy(int behavior = 1, int startinghealth = 100)
    {
        // This is a template, not a live enemy: wavespawner3 Instantiates copies of it at the
        // spawn point, and the copies carry over these public field values. The hitbox child is
        // out of the scene too, because that is judged by the root.
        var go = Engine.Prefab("enemy");
        go.tag = "enemy"; go.layer = 10;
        Box(go, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        go.AddComponent<health>().startinghealth = startinghealth;
        var e = go.AddComponent<towerenemynew>();
        e.intime = 0.2f; e.gotime = 0.2f; e.radius = 8; e.radiusz = 3; e.threshhold = 3; e.rotationSpeed = 5;
        e.blowupthresholdplayer = 2; e.minSqrDistancez = 4; e.diedamage = 50;
        e.basethresh = 2; e.enemybehavior = behavior; e.navvellow = 2; e.navvelhigh = 3; e.lowlive1 = 1;
        var hitbox = Make("triggerbox", go.transform, "hitbox");
        Box(hitbox, new Vector3(0, 1, 0), new Vector3(1.2f, 2, 1.2f)).isTrigger = true;
        e.triggerbox = hitbox;
        e.blood = Make("blood", go.transform);
        e.explosion = Make("explosion", go.transform).AddComponent<ParticleSystem>();
        e.boom = go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>A defense as touchspawn builds it: playerhealth, playergunselect, tip child.</summary>
    public static GameObject Defense(string name, int behavior = 2, float mass = 1)
    {
        // This is also a template. Program's status counts only in-scene objects tagged Player, so
        // these templates never count as defenses; their copies do.
        var go = Engine.Prefab(name);
        go.tag = "Player"; go.layer = 8;
        Box(go, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        var rb = go.AddComponent<Rigidbody>();
        rb.mass = mass; rb.useGravity = false;
        var agent = go.AddComponent<NavMeshAgent>();
        var anim = go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        var h = go.AddComponent<playerhealth>();
        h.startinghealth = 100; h.deathtime = 2; h.flamedamage = 5;
        h.upgradecost1 = 50; h.upgradecost2 = 100;
        h.anim = anim;
        h.m_Slider = Make("healthbar", go.transform).AddComponent<Slider>();
        h.m_FillImage = Make("fill", go.transform).AddComponent<Image>();
        h.boom = Make("boom", go.transform).AddComponent<ParticleSystem>();
        h.death = go.AddComponent<AudioSource>();
        var g = go.AddComponent<playergunselect>();
        g.behavior = behavior; g.sniperdamage = 25; g.healthboost = 10;
        g.upgradecost1dam = 40; g.upgradecost2dam = 80; g.upgradecost1fire = 30; g.upgradecost2fire = 60;
        g.radius = 15; g.laserrange = 15; g.bonus = 10; g.rotationSpeed = 20; g.repeattime = 0.5f; g.repeattimer = 1f; g.turnofftimer = 0.05f;
        g.anim = anim; g.navagnet = agent; g.center = go; g.tur = go;
        var tip = Make("tip", go.transform);
        tip.transform.localPosition = new Vector3(0, 1, 0.8f);
        g.tip = tip.transform; g.acline = tip.transform;
        g.gunline = Make("gunline", go.transform).AddComponent<LineRenderer>();
        g.gunline2 = Make("gunline2", go.transform).AddComponent<LineRenderer>();
        g.muzzleflash = Make("muzzleflash", tip.transform).AddComponent<ParticleSystem>();
        g.flamethrower = Make("flamethrower", tip.transform).AddComponent<ParticleSystem>();
        g.rocketblow = Make("rocketblow", go.transform).AddComponent<ParticleSystem>();
        g.boom = h.boom;
        return go;
    }

    /// <summary>The main camera, 40 above the origin looking straight down.</summary>
    public static Camera TopCamera()
    {
        var cam = Make("camera", null, "MainCamera");
        cam.transform.position = new Vector3(0, 40, 0);
        // Pitching 90 degrees about x turns the camera's forward straight down and its up to +z.
        // The top of the screen then lies toward the base at z 20, and the bottom toward the spawn
        // at z -20.
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        return cam.AddComponent<Camera>();
    }

    public static TowerDefenseScene Build()
    {
        var s = new TowerDefenseScene();
        s.camera = TopCamera();

        s.ground = Make("ground", null, "ground");
        // The box is centred 0.5 below the origin with height 1, so its top face is at y 0,
        // spanning x and z from -50 to 50.
        Box(s.ground, new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
        s.baseTarget = Make("base", null, "target");
        s.baseTarget.transform.position = new Vector3(0, 0, 20);
        Box(s.baseTarget, new Vector3(0, 1, 0), new Vector3(4, 2, 1));

        // Tagged control so that healthGiveBack finds this object, and its moneymanager, by tag.
        s.control = Make("control", null, "control");
        s.money = s.control.AddComponent<moneymanager>();
        s.money.lives = 20;
        s.waves = s.control.AddComponent<wavespawner3>();
        s.enemyPrefab = Enemy();
        s.waves.enemies = new[] { s.enemyPrefab };
        s.waves.spawnpoint = Make("spawnpoint").transform;
        s.waves.spawnpoint.position = new Vector3(0, 0, -20);
        // Wave n spawns enemiesperwave + n - 1 enemies, 1.5 seconds apart: wave 1 gives 3, wave 2
        // gives 4. Start sets the countdown to 20, so the first wave begins about 20 seconds into
        // the run.
        s.waves.timebetweenwaves = 20; s.waves.timebetweenenemies = 1.5f; s.waves.enemiesperwave = 3;

        var t = s.touchspawn = s.control.AddComponent<touchspawn>();
        t.zlength = 100; t.yheight = 0;
        t.buttonClick = s.control.AddComponent<AudioSource>();
        t.sellit = s.control.AddComponent<AudioSource>();
        t.buildit = s.control.AddComponent<AudioSource>();
        t.defensepieceshow = Make("defensepieceshow");
        t.defensewait = Make("defensewait").transform;
        t.defensewait.position = new Vector3(0, -50, 0);
        t.defensepieceshow.transform.position = t.defensewait.position;
        // Inspector: preview models under defensepieceshow, buttons and panels, texts, and the defense prefabs.
        foreach (var f in typeof(touchspawn).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields already set above are kept. Text fields get a new Text. Other non-GameObject
            // fields, and turret and sellTower, are left alone. Names starting with Real or real
            // become full defense templates. Every other GameObject field gets a plain object,
            // nested under defensepieceshow when IsPreview says so.
            if (f.GetValue(t) != null) continue;
            if (f.FieldType == typeof(Text)) f.SetValue(t, Make(f.Name).AddComponent<Text>());
            else if (f.FieldType != typeof(GameObject) || f.Name == "turret" || f.Name == "sellTower") continue;
            else if (f.Name.StartsWith("Real") || f.Name.StartsWith("real")) f.SetValue(t, Defense(f.Name));
            else f.SetValue(t, Make(f.Name, IsPreview(f.Name) ? t.defensepieceshow.transform : null));
        }
        t.moneymanager = s.money;
        // The radar (mass 7) raises the range of the defenses near it.
        t.realRadar.GetComponent<Rigidbody>().mass = 7;
        // The component is added to the template, and Instantiate copies components, so each
        // realRadar copy carries its own radarImproveRange.
        var radar = t.realRadar.AddComponent<radarImproveRange>();
        radar.radius = 10; radar.center = t.realRadar.transform;
        return s;
    }

    /// <summary>
    /// Returns true for names not in the list. For example, buyprompt is found at index 0, giving
    /// false and a top-level object. A name missing from the list gives -1 and true, so Make zeroes
    /// it under defensepieceshow at world (0, -50, 0).
    /// </summary>
    static bool IsPreview(string field) =>
        System.Array.IndexOf(new[] { "buyprompt", "sellprompt", "upgradprompt", "spawnbutton", "closebutton", "sellbutton", "cancelSell",
            "upgradeHealth", "upgradeFire", "UpgradeDamage", "pieces", "display" }, field) < 0;
}
