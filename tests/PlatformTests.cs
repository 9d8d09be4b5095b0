/*
 * Drives each platform script through a small built world and checks how it moves and what it
 * writes to GameControl for the rider. Level resets the statics and places the player through
 * GameControl.px/py. Platform adds a script with a 4 by 1 box under a tag, and Stand repeats an
 * OnTriggerStay from a "Player" object, one frame after each. The tests then run frames and
 * compare the platform's position with fixy, hover, pushx or plat. Sink holds the shared
 * bob-then-sink check of the two floating logs. Each Level call restores the first values, so one
 * test can call Level twice to start a second platform clean.
 */
using UnityEngine;
using Xunit;

// The player stands at GameControl.px/py, as PlayerScript writes it, on the platform's box.
public class PlatformTests
{
    /// <summary>
    /// The player's place is set only after World.Reset, because Reset restores every static to its
    /// first value and would wipe it. With the defaults the player stands at y 3, two units above a
    /// platform placed at y 1.
    /// </summary>
    static void Level(int px = 0, int py = 3)
    {
        World.Reset();
        World.Sound();
        World.Gui();
        GameControl.px = px; GameControl.py = py; GameControl.isjumping = -1;
        Host.Frame(0.02f);
    }

    /// <summary>
    /// The collider and tag are added after World.Add has wired the script. One frame then runs
    /// with them in place. The new() constraint is needed by World.Add.
    /// </summary>
    static T Platform<T>(string boxTag, float x = 0, float y = 1) where T : MonoBehaviour, new()
    {
        T p = World.Add<T>(typeof(T).Name, x, y);
        BoxCollider box = p.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 1, 1);
        p.tag = boxTag;
        Host.Frame(0.02f);
        return p;
    }

    static void Stand(Component p, int frames)
    {
        // Each stay message gets its own frame, so frames = 3 gives three messages, each seen by
        // one update.
        for (int i = 0; i < frames; i++) { World.Trigger(p, "OnTriggerStay", "Player"); Host.Frame(0.02f); }
    }

    [Fact]
    public void AwayFadesWhenStoodOnAndComesBack()
    {
        Level();
        World.Box("top", 0, 1, 4, 1, "platte");
        pAway p = World.Add<pAway>("away", 0, 1);
        // Points away at the platform's own sprite in place of the separate sprite that Wire
        // created for the empty field.
        p.away = p.GetComponent<PackedSprite>();
        Host.Frame(0.02f);
        World.Trigger(p, "OnTriggerEnter", "Player");
        Stand(p, 1);
        World.Frames(60);
        // Sixty frames after the stand, the sprite has been pushed back to z -20. Two hundred
        // frames later it is back at z -2 on animation 0.
        Assert.Equal(-20, p.away.transform.position.z);
        World.Frames(200);
        Assert.Equal(-2, p.away.transform.position.z);
        Assert.Equal(0, p.away.lastAnim);
    }

    [Fact]
    public void ElevatorAndUpCarryTheRider()
    {
        Level();
        pElevator e = Platform<pElevator>("pelevator");
        Stand(e, 1);
        World.Frames(5);
        Assert.True(e.transform.position.y > 1);
        // The elevator keeps fixy one unit above its own y while carrying the rider. The up
        // platform sets hover to 2 and keeps fixy 0.25 below its y.
        Assert.Equal(e.transform.position.y + 1, GameControl.fixy, 3);

        Level();
        pUp u = Platform<pUp>("pup");
        Stand(u, 1);
        World.Frames(5);
        Assert.True(u.transform.position.y > 1);
        Assert.Equal(2, GameControl.hover);
        Assert.Equal(u.transform.position.y - 0.25f, GameControl.fixy, 3);
    }

    [Fact]
    public void FallSinksUnderTheRider()
    {
        Level();
        pFall f = World.Add<pFall>("pfall", 0, 1);
        // The collider and tag go on the fall sprite, not on the script's object, so that sprite
        // is what the rider stands on.
        f.fall.transform.position = new Vector3(0, 1, 0);
        f.fall.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 1, 1);
        f.fall.tag = "pfall";
        Host.Frame(0.02f);
        World.Trigger(f, "OnTriggerEnter", "near");
        Stand(f, 5);
        Assert.True(f.fall.transform.position.y < 1);
        // While it sinks it sets hover to 2 and leaves fixy at 0.
        Assert.Equal(0, GameControl.fixy);
        Assert.Equal(2, GameControl.hover);
    }

    [Fact]
    public void HoverVMovesAndCarries()
    {
        Level();
        pHoverV v = Platform<pHoverV>("phoverV");
        // A single Player enter, with no stay messages, is enough for it to move down and carry
        // the rider within three frames, with fixy 0.75 above its y.
        World.Trigger(v, "OnTriggerEnter", "Player");
        World.Frames(3);
        Assert.True(v.transform.position.y < 1);
        Assert.Equal(v.transform.position.y + 0.75f, GameControl.fixy, 3);
    }

    [Fact]
    public void HoverVLeavesAPlayerBesideItAlone()
    {
        // The player at (4,1) stands on ground beside the 4-wide box, which spans x -2 to 2. Stay
        // messages from there leave fixy at 0.
        Level(4, 1);
        World.Box("ground", 0, -1, 40, 2);
        pHoverV v = Platform<pHoverV>("phoverV");
        World.Trigger(v, "OnTriggerEnter", "Player");
        Stand(v, 3);
        Assert.Equal(0, GameControl.fixy);
    }

    [Fact]
    public void HoverHAndSwingPushTheRiderSideways()
    {
        Level();
        pHoverH h = Platform<pHoverH>("platte");
        World.Trigger(h, "OnTriggerEnter", "near");
        World.Frames(3);
        Stand(h, 2);
        Assert.True(h.transform.position.x < 0);
        Assert.Equal(1, GameControl.plat);
        // When moved sideways it sets plat to 1, and pushx equals its x plus its posx field.
        Assert.Equal(h.transform.position.x + h.posx, GameControl.pushx, 3);

        Level();
        pSwing s = Platform<pSwing>("pSwing");
        World.Trigger(s, "OnTriggerEnter", "near");
        Stand(s, 2);
        Assert.NotEqual(0, s.transform.rotation.z);
        // The swing tilts, and pushx follows its sprite's x rather than the script object's x.
        Assert.Equal(s.sprite.transform.position.x, GameControl.pushx, 3);
    }

    [Fact]
    public void NestSetsTheRespawnPointOnce()
    {
        Level();
        pNest n = World.Add<pNest>("nest", 40, 6);
        Host.Frame(0.02f);
        World.Trigger(n, "OnTriggerEnter", "Player");
        Assert.Equal(40, GameControl.respawnx);
        // The respawn point is the nest's x and 1.25 above its y, so (40,6) gives (40,7.25), and
        // the nest's fire sprite is shown.
        Assert.Equal(7.25f, GameControl.respawny);
        Assert.False(n.nestfire.hidden);
        GameControl.respawnx = 0;
        // With respawnx cleared by hand, a second enter leaves it at 0, so the nest sets the point
        // only once.
        World.Trigger(n, "OnTriggerEnter", "Player");
        Assert.Equal(0, GameControl.respawnx);
    }

    [Fact]
    public void WoodCracksAndFallsAway()
    {
        Level();
        World.Box("plank", 0, 1, 4, 1, "platte");
        // Obj plus AddComponent gives the wood no sprite of its own, so Wire creates a separate
        // "sprite" object for it.
        pWoodbreak w = World.Obj("wood", 0, 1).AddComponent<pWoodbreak>();
        World.Wire(w);
        Host.Frame(0.02f);
        World.Trigger(w, "OnTriggerEnter", "Player");
        // Thirty rounds of a stay frame and a 0.1 s frame give 3.6 s of game time. By then the
        // sprite has reached animation 8 and been moved to x GameControl.off.
        for (int i = 0; i < 30; i++) { Stand(w, 1); Host.Frame(0.1f); }
        Assert.Equal(8, w.sprite.lastAnim);
        Assert.Equal(GameControl.off, w.sprite.transform.position.x);
    }

    // Bobs while near, then sinks while the player stands on it; gives how far it sank.
    static float Sink<T>(string boxTag, System.Action<T> setup = null) where T : MonoBehaviour, new()
    {
        Level();
        World.Box("log", 0, 1, 4, 1, boxTag);
        T log = EnemyWorld.Enemy<T>(0, 1, setup);
        World.Frames(20);
        // The fall field is read by reflection because the two log types share no type that
        // exposes it.
        Transform fall = ((PackedSprite)typeof(T).GetField("fall").GetValue(log)).transform;
        // After twenty near-free frames the log has bobbed off y 1. The value returned is its y
        // before standing minus its y after, so a positive result means it sank.
        Assert.NotEqual(1, fall.position.y);
        float y = fall.position.y;
        for (int i = 0; i < 20; i++) { World.Trigger(log, "OnTriggerStay", "Player"); Host.Frame(0.02f); }
        return y - fall.position.y;
    }

    [Fact]
    public void LogsBobAndSinkWhenStoodOn()
    {
        Assert.True(Sink<Stammfloating>("platte") > 0);
        // The brown log needs isfloating set to 1 through setup before it floats.
        Assert.True(Sink<StammBrownFloating>("pStammB", b => b.isfloating = 1) > 0);
    }

    [Fact]
    public void WaterSways()
    {
        Level();
        waterflow w = World.Obj("flow").AddComponent<waterflow>();
        World.Wire(w);
        Host.Frame(0.02f);
        World.Trigger(w, "OnTriggerEnter", "near");
        World.Frames(20);
        Assert.NotEqual(0, w.water.transform.position.x);
        Assert.NotEqual(0, w.water.transform.position.y);
    }
}
