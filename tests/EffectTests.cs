/*
 * Tests the pooled effects spawned through SoundControl. The level helper builds the smoke,
 * fire-right and fire-left pools and runs two frames. Each test then spawns an effect with a
 * SoundControl call, wakes it with "near" and steps frames until the effect plays out. A finished
 * effect is parked at GameControl.off, and Parks steps frames until that happens or a cap is hit.
 * The bonus crystal case is driven instead by setting GameControl.crystals and countcrystals so
 * GUIsprites starts the bonus count.
 */
using UnityEngine;
using Xunit;

// The effects as their callers place them, woken by the "near" zone.
public class EffectTests
{
    // A level whose pools are made, as the level's scripts make them at its start.
    static SoundControl Level()
    {
        SoundControl sc = EnemyWorld.Level(0, 1);
        sc.createfxsmoke();
        sc.createfirer();
        sc.createfirebl();
        // Two frames let the objects made by the create calls run their start code before anything
        // is spawned from them.
        World.Frames(2);
        return sc;
    }

    static void Near(GameObject fx) { World.Trigger(fx.transform, "OnTriggerEnter", "near"); }

    [Fact]
    public void FlamePlaysOnceThenParks()
    {
        SoundControl sc = Level();
        sc.flame(5, 6);
        GameObject f = sc.newflamm[0];
        Near(f);
        Host.Frame(0.02f);
        // Once woken, the flame's sprite has played animation 0 and it still stands at its spawn x
        // of 5; twenty frames later it is parked.
        Assert.Equal(0, f.GetComponent<PackedSprite>().lastAnim);
        Assert.Equal(5, f.transform.position.x);
        World.Frames(20);
        Assert.Equal(GameControl.off, f.transform.position.x);
    }

    [Fact]
    public void OncePlaysThenParks()
    {
        SoundControl sc = Level();
        sc.polar(5, 6);
        GameObject f = sc.newpolar[0];
        Near(f);
        Host.Frame(0.02f);
        Assert.True(f.GetComponent<PackedSprite>().IsAnimating());
        World.Frames(20);
        Assert.Equal(GameControl.off, f.transform.position.x);
    }

    [Fact]
    public void BallRebirthAndSmokeGrowFadeAndPark()
    {
        SoundControl sc = Level();
        sc.ballfx(4, 4);
        sc.rebirthfx(6, 4);
        sc.fxsmoke(8, 4);
        GameObject[] fx = { sc.newfxball[0], sc.newfxrebirth, sc.newsmokefx[0] };
        foreach (GameObject f in fx) Near(f);
        // Five frames is early enough that all three are still in play but already scaled away
        // from 1 and partly faded.
        World.Frames(5);
        foreach (GameObject f in fx)
        {
            Assert.True(f.transform.position.x > 0);
            Assert.NotEqual(1, f.transform.localScale.x);
            Assert.True(f.GetComponent<PackedSprite>().color.a < 1);
        }
        // Only the smoke is checked for rising above its spawn y of 4.
        Assert.True(sc.newsmokefx[0].transform.position.y > 4);
        World.Frames(100);
        foreach (GameObject f in fx) Assert.True(f.transform.position.x <= GameControl.off);
    }

    [Fact]
    public void BonusCrystalsRiseFromTheCameraWhileTheBonusCounts()
    {
        Level();
        GUIsprites gs = GameObject.Find("GUIgame").GetComponent<GUIsprites>();
        // Two crystals with countcrystals 1 start the bonus count, which puts the first bonus
        // crystal at the camera's x.
        GameControl.crystals = 2; GameControl.countcrystals = 1;
        Host.Frame(0.02f);
        PackedSprite c = gs.bonuscrystals[0];
        Assert.Equal(Camera.main.transform.position.x, c.transform.position.x);
        Near(c.gameObject);
        float y = c.transform.position.y;
        World.Frames(3);
        Assert.NotEqual(y, c.transform.position.y);
        World.Frames(200);
        Assert.Equal(GameControl.off, c.transform.position.x);
    }

    [Fact]
    public void LavaFlowSwaysAndSmokes()
    {
        SoundControl sc = Level();
        FXlavaFlow lava = World.Obj("lavaflow", 3, 0).AddComponent<FXlavaFlow>();
        World.Wire(lava);
        Host.Frame(0.02f);
        Near(lava.gameObject);
        World.Frames(30);
        Assert.NotEqual(0, lava.lava.transform.position.x);
        // Pool slots are null-checked; the search looks for any smoke within 2 units of the lava's
        // x of 3.
        Assert.True(System.Array.Exists(sc.newsmokefx, s => s != null && Mathf.Abs(s.transform.position.x - 3) < 2));
    }

    // Frames until the effect is parked, as the engine's "near" zone would then let it go.
    static bool Parks(GameObject f, int most = 100)
    {
        // The loop ends once x drops to -100 or below, or after most frames (100 by default). The
        // result then asks whether x is below off + 1, so an effect still flying after 100 frames
        // gives false.
        for (int i = 0; i < most && f.transform.position.x > -100; i++) Host.Frame(0.02f);
        return f.transform.position.x < GameControl.off + 1;
    }

    [Fact]
    public void FireballsFlyTheirWayAndBurstAtAWall()
    {
        SoundControl sc = Level();
        // A wall at x 20 stands in the right fireball's way from x 4; the burst is seen as a polar
        // effect past x 15.
        World.Box("wall", 20, 3, 2, 10);
        sc.firer(4, 3);
        GameObject right = sc.newfirebr[0];
        Near(right);
        World.Frames(5);
        Assert.True(right.transform.position.x > 4);
        Assert.True(Parks(right));
        Assert.True(System.Array.Exists(sc.newpolar, p => p != null && p.transform.position.x > 15));

        // The mirror case uses a wall at -20 for the fireball going left from -4.
        World.Box("wall2", -20, 3, 2, 10);
        sc.firel(-4, 3);
        GameObject left = sc.newfirebl[0];
        Near(left);
        World.Frames(5);
        Assert.True(left.transform.position.x < -4);
        Assert.True(Parks(left));
    }
}
