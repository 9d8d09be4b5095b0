/*
 * Runs EnemyWorld.Walker for each walking enemy type, a few of them with arguments that Walker
 * itself interprets. It also checks the monkey's coconut throw. The monkey, with a short animation
 * and a dist of 3, is run until the left coconut pool fills. The test then follows an active
 * coconut: it wakes with a "near" enter, moves left, and its hurt is rearmed only when it is woken
 * again.
 */
using UnityEngine;
using Xunit;

public class WalkerTests
{
    [Fact] public void Ant() { EnemyWorld.Walker<eAnt>(); }
    [Fact] public void Turtle() { EnemyWorld.Walker<eTurtle>(); }
    [Fact] public void Anubis() { EnemyWorld.Walker<eAnubis>(); }
    [Fact] public void Scorpion() { EnemyWorld.Walker<eScorpion>(); }
    [Fact] public void Mummy() { EnemyWorld.Walker<eMummy>(); }
    [Fact] public void Boar() { EnemyWorld.Walker<eBoar>(12, 20); }
    [Fact] public void Bear() { EnemyWorld.Walker<eBear>(); }
    [Fact] public void Goldbug() { EnemyWorld.Walker<eGoldbug>(); }
    [Fact] public void Spider() { EnemyWorld.Walker<eSpider>(6); }
    [Fact] public void Monkey() { EnemyWorld.Walker<eMonkey>(); }

    [Fact]
    public void MonkeyThrowsCoconuts()
    {
        SoundControl sc = EnemyWorld.Level(0, 1);
        eMonkey e = EnemyWorld.Enemy<eMonkey>(8);
        e.dist = 3;
        e.sprite.animationLength = 1;
        // Up to 600 frames, until element 0 of the left coconut pool is filled.
        for (int i = 0; i < 600 && sc.newcocoL[0] == null; i++) Host.Frame(0.02f);
        GameObject coco = System.Array.Find(sc.newcocoL, c => c != null && c.transform.position.x > -100);
        Assert.NotNull(coco);
        World.Trigger(coco.transform, "OnTriggerEnter", "near");
        float x = coco.transform.position.x;
        World.Frames(3);
        // Once woken, the coconut moves toward smaller x within three frames.
        Assert.True(coco.transform.position.x < x);
        // It hurts once a wake, and again when woken again.
        World.Trigger(coco.transform, "OnTriggerEnter", "Player");
        World.Trigger(coco.transform, "OnTriggerEnter", "Player");
        // Two Player enters in one wake cost only one life, 15 to 14.
        Assert.Equal(14, GameControl.lifes);
        World.Trigger(coco.transform, "OnTriggerExit", "near");
        World.Trigger(coco.transform, "OnTriggerEnter", "near");
        World.Trigger(coco.transform, "OnTriggerEnter", "Player");
        // After a near exit and a new near enter, the next Player enter costs another life,
        // leaving 13.
        Assert.Equal(13, GameControl.lifes);
    }
}
