using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, seeded Random and cleared statics.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Engine.Reset();
        moneymanager.currentmoney = 0;
        wavespawner3.waveshow = 0;
        trackPR.mostkills = 0;
    }

    public virtual void Dispose() { }

    protected static GameObject Make(string name, Transform parent = null, string tag = "Untagged", int layer = 0) =>
        TowerDefenseScene.Make(name, parent, tag, layer);

    protected static void Touch(TouchPhase phase, float x, float y)
    {
        Input.SetTouches(new Touch { phase = phase, position = new Vector2(x, y) });
        Engine.Step();
        Input.SetTouches();
    }
}
