/*
 * Checks that the static and moving hazards hurt the player. Each is placed on the enemy strip
 * with the player at (0,1) and woken by "near". CostsALife sends a "Player" touch, or a "trigger"
 * touch for some hazards, and after three frames expects lifes to have dropped from 15 to 14 and
 * contact to be 1. The moving hazards are first run for a while to show they move before the
 * touch. With GameControl.freeze set, a touch costs nothing.
 */
using UnityEngine;
using Xunit;

public class HazardTests
{
    static T Hazard<T>(float x = 0, float y = 1) where T : MonoBehaviour, new()
    {
        EnemyWorld.Level(0, 1);
        return EnemyWorld.Enemy<T>(x, y);
    }

    static void CostsALife(Component e, string tag = "Player")
    {
        World.Trigger(e, "OnTriggerEnter", tag);
        World.Frames(3);
        Assert.Equal(14, GameControl.lifes);
        Assert.Equal(1, GameControl.contact);
    }

    [Fact] public void Splitter() { CostsALife(Hazard<eSplitter>()); }
    [Fact] public void Spiky() { CostsALife(Hazard<eSpiky>()); }
    [Fact] public void WindmillWings() { CostsALife(Hazard<eWindmillWIngs>()); }
    [Fact] public void Pickel() { CostsALife(Hazard<ePickel>()); }
    [Fact] public void Spikes() { CostsALife(Hazard<eSpikes>(), "trigger"); }

    [Fact]
    public void Skelet()
    {
        eSkelet e = Hazard<eSkelet>();
        // The skeleton hurts through a collision rather than a trigger, so a Collision whose
        // object is tagged "Player" is sent straight to it.
        e.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = World.Obj("player", 0, 1, "Player") });
        Assert.Equal(14, GameControl.lifes);
    }

    [Fact]
    public void WindmillSpinsAndStripeSways()
    {
        eWindmillSpin w = Hazard<eWindmillSpin>();
        World.Frames(10);
        // rotation.z is a quaternion component; any non-zero value means the object has turned
        // about z.
        Assert.NotEqual(0, w.transform.rotation.z);
        eStripe s = Hazard<eStripe>();
        World.Frames(10);
        Assert.NotEqual(0, s.transform.rotation.z);
    }

    [Fact]
    public void GitterMovesAndHurts()
    {
        eGitterUpDown e = Hazard<eGitterUpDown>(0, 4);
        World.Frames(40);
        Assert.NotEqual(4, e.transform.position.y);
        CostsALife(e);
    }

    [Fact]
    public void RollingStoneRollsAndHurts()
    {
        EnemyWorld.Level(0, 1);
        // The slope is tilted 20 degrees and runs under the stone's start at x 20.
        World.Box("slope", 10, -1, 40, 2).transform.rotation = Quaternion.Euler(0, 0, 20);
        eRollingStone e = EnemyWorld.Enemy<eRollingStone>(20, 5);
        // On its own speed of 1 it would roll less than a unit; the slope speeds it up, downhill.
        World.Frames(40);
        float moved = e.transform.position.x - 20;
        Assert.True(moved < -1);
        // The player is put 2 units past the stone in the direction it rolled, so the "trigger"
        // contact lies on its path.
        GameControl.px = (int)(e.transform.position.x + 2 * System.Math.Sign(moved));
        CostsALife(e, "trigger");
    }

    [Fact]
    public void PiranhaJumpsFromTheWaterAndBites()
    {
        EnemyWorld.Level(0, 4);
        // The pond is tagged "water" at y 0, and the piranha starts under it at y -3.
        World.Box("pond", 0, 0, 10, 2, "water");
        ePiranha e = EnemyWorld.Enemy<ePiranha>(0, -3);
        float y = e.transform.position.y;
        World.Frames(100);
        Assert.NotEqual(y, e.transform.position.y);
        // The piranha is placed 3 above its starting height before the bite is tried.
        e.transform.position = new Vector3(0, y + 3, 0);
        CostsALife(e);
    }

    [Fact]
    public void TouchWhileFrozenCostsNothing()
    {
        eSplitter e = Hazard<eSplitter>();
        GameControl.freeze = 1;
        World.Trigger(e, "OnTriggerEnter", "Player");
        // With freeze at 1, lifes stay at their starting 15 and no contact is recorded.
        Assert.Equal(15, GameControl.lifes);
        Assert.Equal(0, GameControl.contact);
    }
}
