/*
 * Runs EnemyWorld's shared walker path for three flying enemies at their flight heights. A further
 * case checks that a touch while the vult is watching costs a life and that the vult then swoops
 * toward the player's new x of 4.
 */
using UnityEngine;
using Xunit;

public class FlyerTests
{
    [Fact] public void Vult() { EnemyWorld.Walker<eVult>(10, 0, 5); }
    [Fact] public void Hummel() { EnemyWorld.Walker<eHummel>(10, 0, 6); }
    [Fact] public void Ghost() { EnemyWorld.Walker<eGhost>(10, 0, 4); }

    [Fact]
    public void VultTouchedWhileWatchingStillSwoops()
    {
        EnemyWorld.Level(10, 1);
        eVult e = EnemyWorld.Enemy<eVult>(10, 3);
        World.Frames(5);
        World.Trigger(e, "OnTriggerEnter", "Player");
        Assert.Equal(14, GameControl.lifes);
        // After the player moves to x 4, the swoop shows as the vult ending left of x 9.
        GameControl.px = 4;
        World.Frames(30);
        Assert.True(e.transform.position.x < 9);
    }
}
