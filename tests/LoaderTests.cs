/*
 * Checks that the loader shows the chapter and level with the camera on the offer at x -75. After
 * 100 frames it shows the offer buttons. On a close it loads the stage named in nextstep, clears
 * nextstep, brings the camera back to 0 and plays no ads.
 */
using UnityEngine;
using Xunit;

public class LoaderTests
{
    [Fact]
    public void OfferThenTheLevelInNextstep()
    {
        World.Reset();
        GameControl.chapter = 2; GameControl.level = 3; GameControl.nextstep = "stage3_3";
        LOADER l = World.Add<LOADER>("loader");
        l.closeads.gameObject.AddComponent<BoxCollider>();
        // closeads is given a collider and moved to x -72, near the camera at -75, so the click
        // can hit it.
        l.closeads.transform.position = new Vector3(-72, 0, 0);
        World.Frames(2);
        Assert.Equal(3, l.levelleft.lastAnim);
        Assert.Equal(3, l.levelright.lastAnim);
        Assert.Equal(2, l.headlines[0].lastAnim);
        Assert.Equal(-75, Camera.main.transform.position.x);
        World.Frames(100);
        Assert.False(l.removeads.hidden);
        Assert.False(l.closeads.hidden);
        // An empty level name shows that nothing is loaded before the close button is clicked.
        Assert.Equal("", Application.loadedLevelName);
        World.Click("closeads");
        Assert.Equal("stage3_3", World.UntilLevel());
        Assert.Equal(0, Camera.main.transform.position.x);
        Assert.Equal("", GameControl.nextstep);
        Assert.Equal(0, Vungle.adsPlayed);
    }
}
