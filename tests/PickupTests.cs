/*
 * Checks the collectibles. Each bonus type changes its own GameControl counter and redraws its HUD
 * field. A crystal counts once and then goes away. A gold coin spawned at the player's position
 * scores when woken. Only a "Player" touch collects; another tag leaves the pickup in place.
 */
using UnityEngine;
using Xunit;

public class PickupTests
{
    static Bonuspickup Pickup(int typ)
    {
        Bonuspickup b = World.Add<Bonuspickup>("bonus" + typ, 5, 3);
        // typ is set before the first frame so the pickup's start code already sees it.
        b.typ = typ;
        Host.Frame(0.02f);
        return b;
    }

    [Fact]
    public void EachBonusTypeGivesWhatItSays()
    {
        GUIsprites gs = World.Level();
        Bonuspickup first = Pickup(1);
        World.Trigger(first, "OnTriggerEnter", "Player");
        // Type 1 gives 50 fireballs and selects weapon 1; type 2 gives 51 rainbow and weapon 2.
        Assert.Equal(50, GameControl.fireball);
        Assert.Equal(1, GameControl.weapon);
        Assert.False(gs.firepow.hidden);
        World.Trigger(Pickup(2), "OnTriggerEnter", "Player");
        Assert.Equal(51, GameControl.rainbow);
        Assert.Equal(2, GameControl.weapon);
        World.Trigger(Pickup(3), "OnTriggerEnter", "Player");
        // Types 3, 5 and 6 fill magic[3], magic[4] and magic[5] to 3, 3 and 5; type 4 adds a life,
        // 15 to 16.
        Assert.Equal(3, GameControl.magic[3]);
        World.Trigger(Pickup(4), "OnTriggerEnter", "Player");
        Assert.Equal(16, GameControl.lifes);
        Assert.Equal("6", gs.life[1].lastAnim);
        World.Trigger(Pickup(5), "OnTriggerEnter", "Player");
        Assert.Equal(3, GameControl.magic[4]);
        World.Trigger(Pickup(6), "OnTriggerEnter", "Player");
        Assert.Equal(5, GameControl.magic[5]);
        World.Trigger(Pickup(7), "OnTriggerEnter", "Player");
        // Type 7 raises firesize to 2 and asks to save achievement 3.
        Assert.Equal(2, GameControl.firesize);
        Assert.Equal(3, GameControl.saveachievement);
        foreach (int typ in new[] { 8, 9, 10 }) World.Trigger(Pickup(typ), "OnTriggerEnter", "Player");
        // Types 8, 9 and 10 together bring the score to 400.
        Assert.Equal(400, GameControl.score);
        Assert.Equal("4", gs.scores[0].lastAnim);
        World.Frames(60);
        // Sixty frames after collection the first pickup is inactive and parked at
        // GameControl.off.
        Assert.False(first.gameObject.active);
        Assert.Equal(GameControl.off, first.transform.position.x);
    }

    [Fact]
    public void PickupTouchedByAnotherGivesNothing()
    {
        World.Level();
        Bonuspickup b = Pickup(8);
        // A touch tagged "enemy" gives nothing and leaves the pickup active.
        World.Trigger(b, "OnTriggerEnter", "enemy");
        World.Frames(60);
        Assert.Equal(0, GameControl.score);
        Assert.True(b.gameObject.active);
    }

    [Fact]
    public void CrystalCountsOnceAndGoldWithinReachScores()
    {
        GUIsprites gs = World.Level();
        Crystaldestroy c = World.Add<Crystaldestroy>("crystal", 5, 3);
        Host.Frame(0.02f);
        World.Trigger(c, "OnTriggerEnter", "near");
        // "near" makes the crystal's sprite visible before it is collected.
        Assert.False(c.sprite.hidden);
        World.Trigger(c, "OnTriggerEnter", "Player");
        Assert.Equal(1, GameControl.crystals);
        Assert.Equal("1", gs.crys[0].lastAnim);
        World.Frames(20);
        Assert.False(c.gameObject.active);

        SoundControl sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
        GameControl.px = 20; GameControl.py = 5;
        // The coin is spawned at the player's own position (20,5), so it is within reach as soon
        // as "near" wakes it.
        sc.goldrain(1, 20, 5);
        FXgold coin = sc.newgold[0].GetComponent<FXgold>();
        World.Trigger(coin, "OnTriggerEnter", "near");
        Host.Frame(0.02f);
        // The score is only required to fall between 4 and 7, while goldcount must be exactly one
        // coin.
        Assert.InRange(GameControl.score, 4, 7);
        Assert.Equal(1, GameControl.goldcount);
        World.Frames(20);
        Assert.Equal(GameControl.off, coin.transform.position.x);
    }
}
