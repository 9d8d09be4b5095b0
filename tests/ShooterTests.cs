/*
 * Tests enemies whose shots or zaps cost the player one life. ShotHits polls a getter until the
 * shot leaves its parking place below x -100 and wakes it with a "near" enter. Then, each frame,
 * it sends a "Player" enter whenever the shot is within 1.5 units of GameControl.px/py on both
 * axes, until lifes leaves 15. Private reads a non-public instance field by reflection for enemies
 * that keep their shot private. Zaps needs no shot object: it places the enemy two units to either
 * side of the player at the same height and lets frames run.
 */
using System;
using UnityEngine;
using Xunit;

public class ShooterTests
{
    // Runs until the shot leaves its parking place, wakes it as the near zone would, and runs until it hits.
    static void ShotHits(Func<GameObject> shot)
    {
        GameObject s = shot();
        // Up to 400 frames, 8 s of game time. The getter is called again after each frame because
        // the shot object may only be created or placed later.
        for (int i = 0; i < 400 && (s == null || s.transform.position.x < -100); i++) { Host.Frame(0.02f); s = shot(); }
        Assert.True(s.transform.position.x > -100);
        World.Trigger(s.transform, "OnTriggerEnter", "near");
        Vector3 player = new Vector3(GameControl.px, GameControl.py, 0);
        // Up to 300 frames. The trigger is sent every frame the shot is close, and the loop ends
        // once a life is lost.
        for (int i = 0; i < 300 && GameControl.lifes == 15; i++)
        {
            Host.Frame(0.02f);
            Vector3 d = s.transform.position - player;
            // The player's place is read once, before the loop, so a shot counts as close only
            // near where the player stood.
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
        eSlug e = EnemyWorld.Enemy<eSlug>(8, 1, t => { t.fxslugblastL = World.Prefab<FXslugBlastL>(); t.fxslugblastR = World.Prefab<FXslugBlastR>(); });
        ShotHits(() => e.newshotL);
        // The right-moving shot stands still while the game is frozen.
        World.Trigger(e.newshotR.transform, "OnTriggerEnter", "near");
        e.newshotR.transform.position = new Vector3(20, 3, 0);
        // The right-moving shot is placed at x 20, and with freeze set to 1 it stays at x 20 over
        // five frames.
        GameControl.freeze = 1;
        World.Frames(5);
        Assert.Equal(20, e.newshotR.transform.position.x);
    }

    [Fact]
    public void FrogSpitFliesAtThePlayer()
    {
        EnemyWorld.Level(1, 4);
        eFrog e = EnemyWorld.Enemy<eFrog>(8, 1, t => { t.fxfrogspitL = World.Prefab<FXfrogspitL>(); t.fxfrogspitR = World.Prefab<FXfrogspitR>(); });
        ShotHits(() => Private(e, "newshotL"));
    }

    [Fact]
    public void StoneyBlastsFlyBothWays()
    {
        EnemyWorld.Level(0, 2);
        // The left stoney stands at x -8, so its blast flies toward +x, and the hit leaves cdir at
        // 1. The mirrored stoney at x 8 leaves it at -1.
        eStoneyLeft l = EnemyWorld.Enemy<eStoneyLeft>(-8, 2, t => t.fxblast = World.Prefab<FXblastL>());
        ShotHits(() => l.newshot);
        // The player is knocked on in the blast's direction, away from it.
        Assert.Equal(1, GameControl.cdir);

        EnemyWorld.Level(0, 2);
        eStoneyRight r = EnemyWorld.Enemy<eStoneyRight>(8, 2, t => t.fxblast = World.Prefab<FXblastR>());
        ShotHits(() => r.newshot);
        Assert.Equal(-1, GameControl.cdir);
    }

    // The zap costs a life while the player stands in front of it.
    static void Zaps<T>(float x) where T : MonoBehaviour, new()
    {
        EnemyWorld.Level(0, 2);
        EnemyWorld.Enemy<T>(x, 2);
        World.Frames(20);
        Assert.Equal(14, GameControl.lifes);
    }

    [Fact] public void Stoney2LZapsThePlayerInFront() { Zaps<eStoney2L>(8); }
    [Fact] public void Stoney2RZapsThePlayerInFront() { Zaps<eStoney2R>(-8); }

    [Fact]
    public void BatDropsFireFromAbove()
    {
        SoundControl sc = EnemyWorld.Level(0, 1);
        eBat e = EnemyWorld.Enemy<eBat>(0, 8);
        // Takes the first bat fire that has left its parking place. While none has, the getter
        // gives element 0, which may still be null, so ShotHits keeps polling.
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
        eDrops e = EnemyWorld.Enemy<eDrops>(0, 10, t => t.drop = World.Prefab<eDrop>());
        ShotHits(() => e.newdrop);
    }

    [Fact]
    public void SpitfireBurnsOnContact()
    {
        EnemyWorld.Level(0, 1);
        // The spitfire is hit by a direct Player enter after four frames, with no shot to follow.
        eSpitfire e = EnemyWorld.Enemy<eSpitfire>(2, 1);
        World.Frames(4);
        World.Trigger(e, "OnTriggerEnter", "Player");
        World.Frames(4);
        Assert.Equal(14, GameControl.lifes);
    }
}
