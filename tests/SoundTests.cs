/*
 * Checks SoundControl's sound and pools. Level flags effect slots 7 and 2 in GameControl.sn before
 * one frame. After that frame those two clips are loaded and slot 5 stays empty. sfx plays a
 * loaded clip at its point through one of several sources, and skips the call when the clip is
 * empty, the point is far from the player, or the player is dead. The other tests check that the
 * pools place idle objects at a point, that into answers water above a point, and the switch to
 * game-over music.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
    static SoundControl Level()
    {
        World.Reset();
        SoundControl sc = World.Sound();
        World.Obj("GUIgame").AddComponent<GUIsprites>().enabled = false;
        GameControl.sn[7] = 1;
        GameControl.sn[2] = 1;
        Host.Frame(0.02f);
        return sc;
    }

    [Fact]
    public void AskedEffectsLoadAndPlayNearThePlayer()
    {
        SoundControl sc = Level();
        Assert.Equal("7einschlag", sc.audios[7].name);
        Assert.Equal("2stonecrash", sc.audios[2].name);
        Assert.Null(sc.audios[5]);
        GameControl.px = 10; GameControl.py = 0;
        // With the player at (10,0), the effect at (12,3) plays on source1, which is moved to
        // (12,3,-8). The next call plays on source2.
        sc.sfx(7, 12f, 3f);
        Assert.Equal(sc.audios[7], sc.source1.audio.lastPlayed);
        Assert.Equal(new Vector3(12, 3, -8), sc.source1.transform.position);
        sc.sfx(2, 5, 1);
        Assert.Equal(sc.audios[2], sc.source2.audio.lastPlayed);
        sc.sfx(5, 5, 1);
        Assert.Null(sc.source3.audio.lastPlayed);
        sc.sfx(7, 45f, 0f);
        // The call for empty slot 5, the call at x 45 (35 units from the player), and the call
        // while dead all leave source3 unplayed.
        Assert.Null(sc.source3.audio.lastPlayed);
        GameControl.dead = 1;
        sc.sfx(7, 10, 0);
        Assert.Null(sc.source3.audio.lastPlayed);
    }

    [Fact]
    public void PoolsPlaceIdleObjectsAtThePoint()
    {
        SoundControl sc = Level();
        sc.goldrain(3, 20, 5);
        int placed = 0;
        foreach (GameObject g in sc.newgold) if (g.transform.position.x == 20 && g.transform.position.y == 5) placed++;
        Assert.Equal(3, placed);
        sc.flame(8, 6);
        // A flame asked for at (8,6) appears two units lower, at (8,4,-0.5). A second flame takes
        // the next pool slot.
        Assert.Equal(new Vector3(8, 4, -0.5f), sc.newflamm[0].transform.position);
        sc.flame(9, 6);
        Assert.Equal(9, sc.newflamm[1].transform.position.x);
        sc.ballfx(4, 4);
        Assert.Equal(new Vector3(4, 4, -2), sc.newfxball[0].transform.position);
    }

    [Fact]
    public void IntoAnswersWaterAboveThePoint()
    {
        SoundControl sc = Level();
        Assert.Equal(0, sc.into(30, 0));
        World.Box("pond", 30, 3, 10, 2, "water");
        // The pond is centred at y 3 and 2 high, so it spans y 2 to 4, above the point (30,0). The
        // splash is placed at y 1.75, and the point (30,-5) answers 0.
        Assert.Equal(1, sc.into(30, 0));
        Assert.Equal(new Vector3(30, 1.75f, -1), sc.newwaterfx[0].transform.position);
        Assert.Equal(0, sc.into(30, -5));
    }

    [Fact]
    public void GameOverMusicReplacesTheLevelMusic()
    {
        SoundControl sc = Level();
        Assert.True(sc.audio.isPlaying && sc.audio.loop);
        sc.musicgameover();
        // Game-over music stops the looping level music and plays music[1] on source0. musicfade
        // then brings the volume below a quarter of loudness.
        Assert.False(sc.audio.isPlaying || sc.audio.loop);
        Assert.Equal(sc.music[1], sc.source0.audio.lastPlayed);
        sc.musicfade();
        Assert.True(sc.audio.volume < GameControl.loudness * 0.25f);
    }
}
