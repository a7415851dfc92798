using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, seeded Random and cleared statics.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        moneymanager.currentmoney = 0;
        wavespawner3.waveshow = 0;
        trackPR.mostkills = 0;
    }

    protected static GameObject Make(string name, Transform parent = null, string tag = "Untagged", int layer = 0) =>
        TowerDefenseScene.Make(name, parent, tag, layer);

    /// <summary>The untagged scene objects of that name.</summary>
    protected static GameObject[] Named(string name) =>
        System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == name);

    /// <summary>The scripts of that type on untagged scene objects.</summary>
    protected static T[] All<T>() where T : Component =>
        System.Array.ConvertAll(System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.GetComponent<T>() != null), g => g.GetComponent<T>());

    // TopCamera looks straight down from 40 up: screen (640, 360) is the world origin.
    protected static Vector2 ScreenOf(float x, float z) => new Vector2(640 + x / 0.06415f, 360 + z / 0.06415f);

    protected static void Touch(TouchPhase phase, float x, float y)
    {
        Input.SetTouches(new Touch { phase = phase, position = new Vector2(x, y) });
        Engine.Step();
        Input.SetTouches();
    }
}
