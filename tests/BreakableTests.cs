/*
 * Exercises the breakable props of a level. Each test resets the world, builds the sound and GUI
 * objects and runs one frame so their start code runs. It then places a prop, wakes it with a
 * "near" trigger and fires a damaging trigger at it. The checks read the effect pools kept on
 * SoundControl (gold, flames, smoke) by x position, so each prop sits at its own x to keep its
 * coins apart from the others.
 */
using UnityEngine;
using Xunit;

public class BreakableTests
{
    static SoundControl Level()
    {
        World.Reset();
        SoundControl sc = World.Sound();
        World.Gui();
        Host.Frame(0.02f);
        return sc;
    }

    static int GoldAt(SoundControl sc, float x)
    {
        int n = 0;
        // Exact x equality counts only coins spawned at that prop's x, so the box at 10 and the
        // sack at 20 never share a count.
        foreach (GameObject g in sc.newgold) if (g.transform.position.x == x) n++;
        return n;
    }

    static T Thing<T>(float x) where T : MonoBehaviour, new()
    {
        // One frame after placing lets the prop's start code run before "near" wakes it; the final
        // trigger is the wake-up, not damage.
        T t = World.Add<T>(typeof(T).Name, x, 2);
        Host.Frame(0.02f);
        World.Trigger(t, "OnTriggerEnter", "near");
        return t;
    }

    [Fact]
    public void FireAndFireballBreakBoxesSacksAndVases()
    {
        SoundControl sc = Level();
        Box box = Thing<Box>(10);
        World.Trigger(box, "OnTriggerEnter", "fire");
        Assert.False(box.gameObject.active);
        Assert.Equal(6, GoldAt(sc, 10));
        Assert.Equal(10, sc.newflamm[0].transform.position.x);

        Sack sack = Thing<Sack>(20);
        // The fireball comes from x 21, one unit right of the sack, as it would when flying into
        // it.
        World.Trigger(sack, "OnTriggerEnter", "fireball", 21, 2);
        Assert.False(sack.gameObject.active);
        Assert.Equal(6, GoldAt(sc, 20));

        Vase vase = Thing<Vase>(30);
        GameObject fireball = World.Trigger(vase, "OnTriggerEnter", "fireball", 31, 2);
        Assert.False(vase.gameObject.active);
        // The test expects the fireball that broke the vase to end at x -45 rather than stay where
        // it hit.
        Assert.Equal(-45, fireball.transform.position.x);
        Assert.Equal(6, GoldAt(sc, 30));
    }

    [Fact]
    public void ChestOpensOnceUnderTheBall()
    {
        SoundControl sc = Level();
        Truhe chest = Thing<Truhe>(10);
        // The chest plays animation 0 and gives 6 coins but stays active, unlike the box, sack and
        // vase.
        World.Trigger(chest, "OnTriggerEnter", "ball");
        Assert.Equal(0, chest.sprite.lastAnim);
        Assert.Equal(6, GoldAt(sc, 10));
        Assert.True(chest.gameObject.active);
        // A second ball hit leaves the count at 6, so the chest gives gold only on its first
        // opening.
        World.Trigger(chest, "OnTriggerEnter", "ball");
        Assert.Equal(6, GoldAt(sc, 10));
    }

    [Fact]
    public void TheBoxBurnsUnderFire()
    {
        SoundControl sc = Level();
        theBox b = World.Obj("thebox", 10, 2).AddComponent<theBox>();
        Host.Frame(0.02f);
        // The position is set again after the first frame so the fire hit happens at x 10, where
        // the smoke check looks.
        b.transform.position = new Vector3(10, 2, 0);
        World.Trigger(b, "OnTriggerEnter", "fire");
        // The burnt box is parked at GameControl.off, the x where spent objects are put away.
        Assert.Equal(GameControl.off, b.transform.position.x);
        Assert.Equal(10, sc.newsmokefx[0].transform.position.x);
    }
}
