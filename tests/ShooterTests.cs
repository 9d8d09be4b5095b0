using System;
using UnityEngine;
using Xunit;

public class ShooterTests
{
    // Runs until the shot leaves its parking place, wakes it as the near zone would, and runs until it hits.
    static void ShotHits(Func<GameObject> shot)
    {
        GameObject s = shot();
        for (int i = 0; i < 400 && (s == null || s.transform.position.x < -100); i++) { Host.Frame(0.02f); s = shot(); }
        Assert.True(s.transform.position.x > -100);
        World.Trigger(s.transform, "OnTriggerEnter", "near");
        Vector3 player = new Vector3(GameControl.px, GameControl.py, 0);
        for (int i = 0; i < 300 && GameControl.lifes == 15; i++)
        {
            Host.Frame(0.02f);
            Vector3 d = s.transform.position - player;
            if (Mathf.Abs(d.x) < 1.5f && Mathf.Abs(d.y) < 1.5f) World.Trigger(s.transform, "OnTriggerEnter", "Player");
        }
        Assert.Equal(14, GameControl.lifes);
    }

    static GameObject Private(object o, string field)
    {
        return (GameObject)o.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
    }

    [Fact]
    public void SlugBlastFliesAtThePlayer()
    {
        EnemyWorld.Level(0, 3);
        eSlug e = World.Add<eSlug>("slug", 8, 1);
        e.fxslugblastL = World.Prefab<FXslugBlastL>(); e.fxslugblastR = World.Prefab<FXslugBlastR>();
        Host.Frame(0.02f);
        World.Trigger(e, "OnTriggerEnter", "near");
        ShotHits(() => e.newshotL);
    }

    [Fact]
    public void FrogSpitFliesAtThePlayer()
    {
        EnemyWorld.Level(1, 4);
        eFrog e = World.Add<eFrog>("frog", 8, 1);
        e.fxfrogspitL = World.Prefab<FXfrogspitL>(); e.fxfrogspitR = World.Prefab<FXfrogspitR>();
        Host.Frame(0.02f);
        World.Trigger(e, "OnTriggerEnter", "near");
        ShotHits(() => Private(e, "newshotL"));
    }

    [Fact]
    public void StoneyBlastsFlyBothWays()
    {
        EnemyWorld.Level(0, 2);
        eStoneyLeft l = World.Add<eStoneyLeft>("stoneyL", -8, 2);
        l.fxblast = World.Prefab<FXblastL>();
        Host.Frame(0.02f);
        World.Trigger(l, "OnTriggerEnter", "near");
        ShotHits(() => l.newshot);

        EnemyWorld.Level(0, 2);
        eStoneyRight r = World.Add<eStoneyRight>("stoneyR", 8, 2);
        r.fxblast = World.Prefab<FXblastR>();
        Host.Frame(0.02f);
        World.Trigger(r, "OnTriggerEnter", "near");
        ShotHits(() => r.newshot);
    }

    [Theory]
    [InlineData(typeof(eStoney2L), 8)]
    [InlineData(typeof(eStoney2R), -8)]
    public void Stoney2ZapsThePlayerInFront(Type type, float x)
    {
        EnemyWorld.Level(0, 2);
        GameObject g = World.Obj(type.Name, x, 2);
        g.AddComponent<PackedSprite>();
        MonoBehaviour e = (MonoBehaviour)g.GetType().GetMethod("AddComponent").MakeGenericMethod(type).Invoke(g, null);
        World.Wire(e);
        Host.Frame(0.02f);
        World.Trigger(e, "OnTriggerEnter", "near");
        World.Frames(20);
        Assert.Equal(14, GameControl.lifes);
    }

    [Fact]
    public void BatDropsFireFromAbove()
    {
        SoundControl sc = EnemyWorld.Level(0, 1);
        eBat e = EnemyWorld.Enemy<eBat>(0, 8);
        ShotHits(() => Array.Find(sc.newbatfire, b => b != null && b.transform.position.x > -100) ?? sc.newbatfire[0]);
    }

    [Fact]
    public void VulcanThrowsMagma()
    {
        SoundControl sc = EnemyWorld.Level(0, 2);
        eVulcan e = EnemyWorld.Enemy<eVulcan>(0, 0);
        ShotHits(() => Array.Find(sc.newmagma, b => b != null && b.transform.position.x > -100) ?? sc.newmagma[0]);
    }

    [Fact]
    public void DropsFallOnThePlayer()
    {
        EnemyWorld.Level(0, 1);
        eDrops e = World.Add<eDrops>("drops", 0, 10);
        e.drop = World.Prefab<eDrop>();
        Host.Frame(0.02f);
        World.Trigger(e, "OnTriggerEnter", "near");
        ShotHits(() => e.newdrop);
    }

    [Fact]
    public void SpitfireBurnsOnContact()
    {
        EnemyWorld.Level(0, 1);
        eSpitfire e = EnemyWorld.Enemy<eSpitfire>(2, 1);
        World.Frames(4);
        World.Trigger(e, "OnTriggerEnter", "Player");
        World.Frames(4);
        Assert.Equal(14, GameControl.lifes);
    }
}
