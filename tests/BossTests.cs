using System;
using UnityEngine;
using Xunit;

public class BossTests
{
    static T WithAudio<T>(string name, float x, float y, bool prefab = false) where T : MonoBehaviour, new()
    {
        T t = World.Add<T>(name, x, y, prefab);
        t.gameObject.AddComponent<AudioSource>();
        return t;
    }

    [Fact]
    public void PholonBombsAndItsDeathOpensTheWay()
    {
        EnemyWorld.Level(0, 1);
        GameControl.isground = 1;
        PholonEnd end = WithAudio<PholonEnd>("pholonend", 0, 2);
        Josy josy = WithAudio<Josy>("josy", 0, 3);
        GameObject bomb = WithAudio<FXpholonBomb>("bomb", 0, 0, true).gameObject;
        ePholon boss = World.Obj("pholon", 6, 4).AddComponent<ePholon>();
        boss.gameObject.AddComponent<AudioSource>();
        boss.gameObject.AddComponent<PackedSprite>();
        boss.pbombsource = bomb.GetComponent<PackedSprite>();
        boss.pholonend = end.gameObject;
        boss.pholonbomb = new PackedSprite[5];
        World.Wire(boss);
        Host.Frame(0.02f);
        World.Trigger(boss, "OnTriggerEnter", "near");
        World.Trigger(josy, "OnTriggerEnter", "near");
        PackedSprite dropped = null;
        for (int i = 0; i < 1500 && dropped == null; i++)
        {
            Host.Frame(0.02f);
            dropped = Array.Find(boss.pholonbomb, b => b.transform.position.x > GameControl.off + 10);
        }
        Assert.NotNull(dropped);
        World.Trigger(dropped, "OnTriggerEnter", "near");
        World.Trigger(dropped, "OnTriggerStay", "trigger");
        Assert.Equal(14, GameControl.lifes);

        World.Trigger(boss, "OnTriggerEnter", "ball");
        Assert.False(boss.gameObject.active);
        Assert.Equal(1, GameControl.pholonisdead);
        Assert.Equal(-12, boss.josygitter.transform.position.y);
        Assert.Equal(boss.transform.position.x, end.transform.position.x);
        World.Trigger(end, "OnTriggerEnter", "near");
        Assert.True(end.audio.isPlaying);
        World.Frames(40);
        Assert.Equal(josy.audios[4], josy.audio.lastPlayed);
        World.Frames(100);
        Assert.False(end.gameObject.active);
    }

    [Fact]
    public void GargoyleFiresAndItsDeathOpensTheDoor()
    {
        EnemyWorld.Level(0, 1);
        GameObject door = World.Obj("finaldoor", 10, 0);
        eGargoyle boss = EnemyWorld.Enemy<eGargoyle>(10, 5, t => { t.gfire = World.Prefab<FXgblastL>(); t.dummy.transform.position = new Vector3(8, 4, 0); });
        World.Frames(5);
        GameObject shot = boss.garfire[0];
        Assert.Equal(8, shot.transform.position.x);
        World.Trigger(shot.transform, "OnTriggerEnter", "near");
        World.Frames(5);
        Assert.True(shot.transform.position.x < 8);
        World.Trigger(shot.transform, "OnTriggerEnter", "Player");
        Assert.Equal(14, GameControl.lifes);

        for (int i = 0; i < 7; i++) World.Trigger(boss, "OnTriggerEnter", "ball");
        World.Frames(150);
        Assert.False(boss.gameObject.active);
        Assert.True(door.transform.position.y < 0);
    }
}
