/*
 * Builds a bullet prefab whose bulletmove and bulletdestroy point at each other and share one box
 * collider and blood effect, then checks a pooled bullet's flight and return. CombatTests reuses
 * Bullet, and its damage of 10 is the 10-point loss asserted there.
 */
using UnityEngine;
using Xunit;

/// <summary>The stand-in engine running the game's scripts: pools, timers, agents, the frame loop.</summary>
public class EngineTests : SceneTest
{
    internal static GameObject Bullet()
    {
        var b = Engine.Prefab("bullet");
        var box = b.AddComponent<BoxCollider>();
        box.size = new Vector3(0.2f, 0.2f, 0.2f);
        b.AddComponent<Rigidbody>().useGravity = false;
        var move = b.AddComponent<bulletmove>();
        var destroy = b.AddComponent<bulletdestroy>();
        move.blood = destroy.blood = Make("blood", b.transform).AddComponent<ParticleSystem>();
        destroy.bull = Make("bull", b.transform);
        destroy.spherecol = move.spherecol = box;
        destroy.bullmove = move;
        move.bulletDestroy = destroy;
        move.bulletflesh = b.AddComponent<AudioSource>();
        // speed1 and damage of 10 give the flight speed and the hit value the tests expect.
        destroy.speed1 = 10; move.damage = 10;
        return b;
    }

    [Fact]
    public void PooledBulletFliesForwardAndReturnsToItsPoolAfterFourSeconds()
    {
        var pool = Make("pool").AddComponent<bulletpooler>();
        pool.pooledObject = Bullet();
        pool.pooledAmount = 1;
        pool.willGrow = false;
        Engine.Step();

        var bullet = bulletpooler.current.GetPooledObject();
        bullet.transform.position = Vector3.zero;
        bullet.SetActive(true);
        Engine.Run(3.9f);
        Assert.True(bullet.activeSelf);
        // At about 10 units a second, 3.9 s lands the bullet between 30 and 40 on +z.
        Assert.InRange(bullet.transform.position.z, 30f, 40f);
        Engine.Run(0.2f);
        Assert.False(bullet.activeSelf);
        // Between 3.9 and 4.1 s the bullet turns inactive and the pool hands out the same object
        // again.
        Assert.Same(bullet, bulletpooler.current.GetPooledObject());
    }
}
