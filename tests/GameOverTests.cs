/*
 * Builds the game-over scene: boxes for the buttons and letter keys, a GameoverAni with an audio
 * source and wired fields, and a GameOverMusic, then 50 frames for the intro. The score picks the
 * path. A score good enough for the table shows the continue button and leads to name entry at
 * camera x 38. A low score shows try-again and returns to the menu. comingfromwin 1 puts the
 * camera on the win panel. Name entry writes GameControl.hsscores and hsnames and saves them, and
 * loaddata reads them back.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
    // The game-over scene: the score panel at x -20, the name entry keys at x 38, the win panel at x 100.
    static GameoverAni Scene(int score, int comingfromwin = 0)
    {
        World.Reset();
        GameControl.score = score; GameControl.comingfromwin = comingfromwin;
        World.Box("ButtontoMain", -20, -3, 2, 2);
        World.Box("ButtonWindone", 100, -3, 2, 2);
        string[] keys = { "A", "B", "C", "DEL", "READY" };
        // Keys sit 2 apart from x 34: A at 34, B 36, C 38, DEL 40, READY 42.
        for (int i = 0; i < keys.Length; i++) World.Box(keys[i], 34 + 2 * i, -3, 1.5f, 1.5f);
        GameObject g = World.Obj("gameover");
        g.AddComponent<AudioSource>();
        GameoverAni ani = g.AddComponent<GameoverAni>();
        World.Wire(ani);
        World.Wire(World.Obj("music").AddComponent<GameOverMusic>());
        World.Frames(50);
        return ani;
    }

    static void Type(params string[] keys) { foreach (string k in keys) World.Click(k); }

    [Fact]
    public void BetterScoreIsEnteredIntoTheTableAndSaved()
    {
        GameoverAni ani = Scene(5000);
        Assert.Equal("5", ani.numshn[0].lastAnim);
        Assert.False(ani.conti.hidden);
        World.Click("ButtontoMain");
        World.Frames(30);
        Assert.Equal(38, Camera.main.transform.position.x);
        // DEL removes the B, so the name becomes "AC" and later letter slots show "_".
        Type("A", "B", "DEL", "C");
        Assert.Equal("C", ani.letters[1].lastAnim);
        Assert.Equal("_", ani.letters[2].lastAnim);
        World.Click("READY");
        // 5000 goes in at index 2 of the descending table; lower entries shift down one and the
        // last drops out. Names are padded with "_" to 15 characters.
        Assert.Equal(new[] { 10225, 8320, 5000, 4240, 2125 }, GameControl.hsscores);
        Assert.Equal("AC_____________", GameControl.hsnames[2]);
        Assert.Equal("lukas_brenner__", GameControl.hsnames[3]);
        Assert.Equal("mainEN", World.UntilLevel());
        // Clearing both arrays before loaddata proves the values come back from saved data, not
        // from memory.
        GameControl.hsscores = new int[5]; GameControl.hsnames = new string[5];
        SystemManager.loaddata();
        Assert.Equal(5000, GameControl.hsscores[2]);
        Assert.Equal("AC_____________", GameControl.hsnames[2]);
        Assert.Equal("clara_vogt_____", GameControl.hsnames[4]);
    }

    [Fact]
    public void LowerScoreGoesBackToTheMenu()
    {
        GameoverAni ani = Scene(300);
        GameOverMusic music = GameObject.Find("music").GetComponent<GameOverMusic>();
        // Set after the scene is built, language 1 makes the menu level loaded next "mainDE".
        GameControl.language = 1;
        Assert.False(ani.tryag.hidden);
        Assert.Equal(music.audios[0], music.source.lastPlayed);
        World.Click("ButtontoMain");
        Assert.Equal("mainDE", World.UntilLevel());
        Assert.True(music.source.volume < 1);
        // 300 is below every entry, so the table keeps 750 in its last slot.
        Assert.Equal(750, GameControl.hsscores[4]);
    }

    [Fact]
    public void DeleteOnAnEmptyNameDoesNothing()
    {
        GameoverAni ani = Scene(800);
        World.Click("ButtontoMain");
        World.Frames(30);
        World.Click("DEL");
        // DEL on an empty name does not play audios[3], the sound a deletion plays.
        Assert.NotEqual(ani.audios[3], ani.source.audio.lastPlayed);
        Type("B");
        Assert.Equal("B", ani.letters[0].lastAnim);
        Assert.Equal("_", ani.letters[1].lastAnim);
    }

    [Fact]
    public void WinPanelAndItsMusic()
    {
        Scene(0, 1);
        GameOverMusic music = GameObject.Find("music").GetComponent<GameOverMusic>();
        Assert.Equal(100, Camera.main.transform.position.x);
        Assert.Equal(music.audios[1], music.source.lastPlayed);
        World.Click("ButtonWindone");
        Assert.Equal("mainEN", World.UntilLevel());
    }
}
