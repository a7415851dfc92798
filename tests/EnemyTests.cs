/*
 * Drives waves, enemy behaviours, lives, kills and records on a fresh scene per test, with a
 * moneymanager holding 10 lives and a "target" base at z 20. Spawn gives enemies both navvel
 * values of 3 so they walk, while Defender places units with their guns disabled. Most checks
 * follow an enemy's timeline: how far it walks, whom it chooses, when it stops, dies or is
 * removed, and what that does to lives, kills and the shown wave.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>Waves, towerenemynew's behaviours, lives, kills and records.</summary>
public class EnemyTests : SceneTest
{
    /// <summary>
    /// The same moneymanager sets the starting lives and is read back to count lives lost.
    /// </summary>
    readonly moneymanager money;

    public EnemyTests()
    {
        money = Make("control", null, "control").AddComponent<moneymanager>();
        money.lives = 10;
        Make("base", null, "target").transform.position = new Vector3(0, 0, 20);
    }

    static GameObject Spawn(int behavior, Vector3 at, int health = 100)
    {
        var prefab = TowerDefenseScene.Enemy(behavior, health);
        prefab.GetComponent<towerenemynew>().navvellow = 3;
        prefab.GetComponent<towerenemynew>().navvelhigh = 3;
        return Object.Instantiate(prefab, at, Quaternion.identity);
    }

    static GameObject Defender(Vector3 at)
    {
        var d = Object.Instantiate(TowerDefenseScene.Defense("defender"), at, Quaternion.identity);
        d.GetComponent<playergunselect>().enabled = false; // holds its fire
        return d;
    }

    [Fact]
    public void WavesComeOneAfterAnotherAndTheWaveIsShown()
    {
        var waves = money.gameObject.AddComponent<wavespawner3>();
        waves.enemies = new[] { TowerDefenseScene.Enemy() };
        waves.spawnpoint = Make("spawn").transform;
        waves.spawnpoint.position = new Vector3(0, 0, -100);
        waves.timebetweenwaves = 10; waves.timebetweenenemies = 0.5f; waves.enemiesperwave = 2;
        var shown = Make("timer").AddComponent<timershow>();
        shown.timertext = Make("text").AddComponent<Text>();

        // With 10 s between waves, wave 1 is not out at 9.9 s but is by 11.9 s with two enemies.
        Engine.Run(9.9f);
        Assert.Equal(0, wavespawner3.waveshow);
        Engine.Run(2f);
        Assert.Equal(1, wavespawner3.waveshow);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("enemy").Length);
        Engine.Run(10f);
        Assert.Equal(2, wavespawner3.waveshow);
        // Five enemies after wave 2 means that wave added three, one more than enemiesperwave, and
        // the shown text follows the wave.
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("enemy").Length);
        Assert.Equal("2", shown.timertext.text);
    }

    [Fact]
    public void TheTutorialHoldsTheWavesUntilTheSpawnerIsEnabled()
    {
        var scene = TowerDefenseScene.Build();
        scene.touchspawn.tut = true;
        scene.waves.timebetweenwaves = 1;
        // With tut set the spawner stays disabled for 5 s; once enabled, wave 1 arrives within 1.5
        // s.
        Engine.Run(5f);
        Assert.False(scene.waves.enabled);
        Assert.Equal(0, wavespawner3.waveshow);
        scene.waves.enabled = true;
        Engine.Run(1.5f);
        Assert.Equal(1, wavespawner3.waveshow);
    }

    [Fact]
    public void ADumbEnemyIgnoresDefendersOnItsWayToTheBase()
    {
        var enemy = Spawn(1, new Vector3(0, 0, -10));
        Defender(new Vector3(3, 0, -5));
        Engine.Run(3f);
        Assert.Equal(0f, enemy.transform.position.x, 3);
        // Walking straight at 3 for 3 s covers about 9 of the 30 units to the base, leaving z near
        // -1 and x unchanged.
        Assert.InRange(enemy.transform.position.z, -2f, 0f);
    }

    [Fact]
    public void AMediumEnemyGoesForTheNearestDefenderAndStopsFacingIt()
    {
        var enemy = Spawn(2, new Vector3(0, 0, -10));
        Defender(new Vector3(6, 0, -4));
        // This defender is about 4.5 away and the other about 8.5, so this one is chosen.
        var near = Defender(new Vector3(-4, 0, -8));
        Engine.Run(4f);
        var e = enemy.GetComponent<towerenemynew>();
        Assert.Same(near.transform, e.closestenemy);
        Assert.True(e.inrange);
        Assert.Equal(0f, e.navagent.speed);
        Vector3 to = (near.transform.position - enemy.transform.position);
        Assert.InRange(to.magnitude, 0f, e.threshhold);

        // Moving every "Player"-tagged unit 40 back drops the target, and the agent heads for the
        // base at (0, 0, 20) again.
        foreach (var d in GameObject.FindGameObjectsWithTag("Player")) d.transform.position += new Vector3(0, 0, -40); // out of its radius
        Engine.Run(0.5f);
        Assert.Null(e.closestenemy);
        Assert.False(e.inrange);
        Assert.Equal(new Vector3(0, 0, 20), e.navagent.destination);
    }

    [Fact]
    public void AnAggroBomberBlowsUpNearDefendersAndIsRemovedASecondLater()
    {
        var enemy = Spawn(3, new Vector3(0, 0, -10));
        enemy.GetComponent<towerenemynew>().enemyselect = 1;
        var hit = Defender(new Vector3(0, 0, -6));
        var far = Defender(new Vector3(7, 0, -6));
        // Killed after the first frame, this bomber never blows up next to `far`, so `far` staying
        // at 100 shows a dead bomber does nothing.
        var dead = Spawn(3, new Vector3(7, 0, -8)); // beside far, killed before its first search
        dead.GetComponent<towerenemynew>().enemyselect = 1;
        Engine.Step();
        dead.GetComponent<health>().TakeDamage(100);
        Engine.Run(1f);
        Assert.True(enemy.GetComponent<towerenemynew>().explosion.isPlaying);
        Assert.Equal(1, enemy.GetComponent<towerenemynew>().explosion.playCount); // one blast
        // The defender 4 away loses 50 from a single blast.
        Assert.Equal(50, hit.GetComponent<playerhealth>().currenthealth);
        Assert.Equal(100, far.GetComponent<playerhealth>().currenthealth);
        Engine.Run(1.1f);
        Assert.True(enemy == null);
        Assert.Equal(10, money.lives);
        Assert.Equal(1, trackPR.mostkills); // the one killed
    }

    [Fact]
    public void AnEnemyAtZeroHealthStopsDropsItsHitboxAndCountsOneKillTwoSecondsLater()
    {
        var enemy = Spawn(1, new Vector3(0, 0, -10));
        // This enemy starts 6 from the base and, at 3 units a second, reaches it in about 2 s,
        // costing one life without counting as a kill.
        var reaches = Spawn(1, new Vector3(0, 0, 14));
        Engine.Run(0.5f);
        enemy.GetComponent<health>().TakeDamage(100);
        Engine.Run(0.5f);
        var e = enemy.GetComponent<towerenemynew>();
        Assert.False(e.navagent.enabled);
        // Dying disables the agent and moves the hitbox to layer 20.
        Assert.Equal(20, e.triggerbox.layer);
        float z = enemy.transform.position.z;
        Engine.Run(1.4f);
        Assert.Equal(z, enemy.transform.position.z);
        Assert.True(enemy != null);
        // Killed at 0.5 s, the enemy is still there at 2.4 s and gone by 2.6 s.
        Engine.Run(0.2f);
        Assert.True(enemy == null);
        Assert.True(reaches == null);
        Assert.Equal(1, trackPR.mostkills);
        Assert.Equal(9, money.lives);
    }

    [Fact]
    public void RecordsOnlyRiseAndAreShown()
    {
        var pr = Make("records").AddComponent<trackPR>();
        pr.bestwavete = Make("wave").AddComponent<Text>();
        pr.bestkillste = Make("kills").AddComponent<Text>();
        // A stored record of 5 beats wave 3, so 5 is shown; kills of 4 are shown as they are.
        PlayerPrefs.SetInt("BestWave", 5);
        Engine.Step();
        wavespawner3.waveshow = 3;
        trackPR.mostkills = 4;
        Engine.Step();
        Assert.Equal("5", pr.bestwavete.text);
        Assert.Equal("4", pr.bestkillste.text);
        wavespawner3.waveshow = 7;
        trackPR.mostkills = 2;
        Engine.Step();
        // Wave 7 beats 5 and is saved and shown, while the lower kill count of 2 leaves 4 on
        // screen.
        Assert.Equal(7, PlayerPrefs.GetInt("BestWave"));
        Assert.Equal("7", pr.bestwavete.text);
        Assert.Equal("4", pr.bestkillste.text);
    }
}
