/*
 * Builds the main menu scene: the camera at the main screen, each button as a box on its own
 * screen, a wired MainMenu, the chapters laid out under allscreens, and colliders on the promotion
 * sprites. Clicks move the camera between screens and set GameControl.viewmode. Language and
 * controls are saved and read back through SystemManager.loaddata. Chapter browsing and start lead
 * to the loader. The promotion banner depends on the "showmoreatstart" count in PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Each row holds a screen's x and y as text, then the buttons on that screen.
    /// </summary>
    static readonly string[][] Screens =
    {
        new[] { "-10", "-25", "ButtonPlaygame", "ButtonOptions", "ButtonShowHighscores" },
        new[] { "0", "-50", "ButtonOptionsBack", "ButtonOLanguage", "ButtonOControls", "ButtonORatethis", "ButtonOStory", "ButtonOInstructions" },
        new[] { "0", "-75", "ButtonLanguageUS", "ButtonLanguageDE", "ButtonLanguageES", "ButtonLanguageFR", "ButtonLanguageBack" },
        new[] { "-36", "-75", "ButtonArcade", "ButtonBalance", "ButtonControlBack" },
        new[] { "36", "-50", "ButtonStoryBack" },
        new[] { "72", "-50", "ButtonMenu" },
        new[] { "37", "-25", "ButtonHighscoreBack" },
        new[] { "0", "0", "xBackButton", "ButtonStartgame", "ButtonPrevArea", "ButtonNextArea" },
    };

    // The menu scene: the camera on the main screen, the buttons on their screens.
    static MainMenu Menu(int starts = 5)
    {
        // The object Reset returns starts at (-10,-25,-10), the main-screen position the tests
        // expect the camera to be at.
        World.Reset().transform.position = new Vector3(-10, -25, -10);
        // A count of 0 shows the promotion banner (viewmode 9) and becomes 1; a count of 5 shows
        // none.
        PlayerPrefs.SetInt("showmoreatstart", starts);
        foreach (string[] s in Screens)
            for (int i = 2; i < s.Length; i++) World.Box(s[i], float.Parse(s[0]) - 6 + 2 * (i - 2), float.Parse(s[1]) - 2, 1.5f, 1.5f);
        GameObject g = World.Obj("menu");
        g.AddComponent<AudioSource>();
        MainMenu m = g.AddComponent<MainMenu>();
        World.Wire(m);
        // The chapters are children of allscreens, 20 apart, as in the scene.
        for (int i = 0; i < m.chapter.Length; i++)
        {
            m.chapter[i].transform.parent = m.allscreens.transform;
            // Chapter i sits 20 × i along allscreens, so browsing shifts the next one to x 0.
            m.chapter[i].transform.localPosition = new Vector3(20 * i, 0, 0);
        }
        foreach (PackedSprite p in new[] { m.banner1, m.banner2, m.close, m.sendafriend, m.moregames })
        {
            p.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 3, 1);
            // The five promotion sprites get 3×3 colliders at (0,-22) so clicks by name can hit
            // them.
            p.transform.position = new Vector3(0, -22, 0);
        }
        World.Frames(25);
        return m;
    }

    static Vector3 Camera() { return UnityEngine.Camera.main.transform.position; }

    /// <summary>
    /// The 25 frames let the camera finish its move before the next check.
    /// </summary>
    static void Go(string button) { World.Click(button); World.Frames(25); }

    [Fact]
    public void ClicksMoveBetweenTheScreens()
    {
        Menu();
        Assert.Equal(0, GameControl.viewmode);
        Go("ButtonOptions");
        Assert.Equal(new Vector3(0, -50, -10), Camera());
        Go("ButtonOStory");
        Assert.Equal(new Vector3(36, -50, -10), Camera());
        Go("ButtonStoryBack");
        Go("ButtonOInstructions");
        Assert.Equal(new Vector3(72, -50, -10), Camera());
        Go("ButtonMenu");
        Go("ButtonOLanguage");
        Assert.Equal(new Vector3(0, -75, -10), Camera());
        Go("ButtonLanguageBack");
        Go("ButtonOControls");
        Assert.Equal(new Vector3(-36, -75, -10), Camera());
        Go("ButtonControlBack");
        Go("ButtonOptionsBack");
        Assert.Equal(new Vector3(-10, -25, -10), Camera());
        Go("ButtonShowHighscores");
        Assert.Equal(new Vector3(37, -25, -10), Camera());
        Go("ButtonHighscoreBack");
        Assert.Equal(0, GameControl.viewmode);
        Assert.Equal(new Vector3(-10, -25, -10), Camera());
    }

    [Fact]
    public void ClickOnNoButtonChangesNothing()
    {
        Menu();
        // The point (-10,-30) is below the main screen's buttons and hits none of them.
        World.Click(new Vector3(-10, -30, 0));
        World.Frames(25);
        Assert.Equal(0, GameControl.viewmode);
        Assert.Equal(new Vector3(-10, -25, -10), Camera());
    }

    [Fact]
    public void AnotherLanguageIsSavedAndLoaded()
    {
        MainMenu m = Menu();
        Go("ButtonOptions");
        Go("ButtonOLanguage");
        // Choosing US plays audios[1] and sets viewmode 3.
        World.Click("ButtonLanguageUS");
        Assert.Equal(m.audios[1], m.source.audio.lastPlayed);
        Assert.Equal(3, GameControl.viewmode);
        // Choosing ES sets viewmode -1 and loads "mainES"; loaddata then gives language 2, the
        // saved value for ES.
        World.Click("ButtonLanguageES");
        Assert.Equal(-1, GameControl.viewmode);
        Assert.Equal("mainES", World.UntilLevel());
        GameControl.language = 0;
        SystemManager.loaddata();
        Assert.Equal(2, GameControl.language);
    }

    [Fact]
    public void ControlsAreSetAndSaved()
    {
        Menu();
        GameControl.controler = 1;
        Go("ButtonOptions");
        Go("ButtonOControls");
        World.Click("ButtonBalance");
        // Balance saves controler as -1 and Arcade saves it as 1; each is confirmed by reloading.
        Assert.Equal(-1, GameControl.controler);
        GameControl.controler = 0;
        SystemManager.loaddata();
        Assert.Equal(-1, GameControl.controler);
        World.Click("ButtonArcade");
        SystemManager.loaddata();
        Assert.Equal(1, GameControl.controler);
    }

    [Fact]
    public void ChaptersBrowseAndTheOpenOneStarts()
    {
        GameControl.chapter = 0;
        MainMenu m = Menu();
        // Chapter 1 is marked locked, so browsing to it shows the lock and hides the play sprite.
        GameControl.locked[1] = 1;
        GameControl.score = 500; GameControl.lifes = 2;
        Go("ButtonPlaygame");
        Assert.Equal(1, GameControl.viewmode);
        Assert.Equal(new Vector3(0, 0, -10), Camera());
        Assert.Equal(0, m.stages.lastAnim);
        Assert.True(m.locked.hidden && !m.playstage.hidden);
        World.Click("ButtonNextArea");
        World.Frames(25);
        Assert.Equal(1, m.stages.lastAnim);
        Assert.InRange(m.chapter[1].transform.position.x, -0.5f, 0.5f);
        Assert.True(!m.locked.hidden && m.playstage.hidden);
        World.Click("ButtonStartgame");
        // Starting a locked chapter plays audios[1] but loads no level.
        Assert.Equal(m.audios[1], m.source.audio.lastPlayed);
        World.Frames(25);
        Assert.Equal("", Application.loadedLevelName);
        World.Click("ButtonPrevArea");
        World.Frames(25);
        World.Click("ButtonStartgame");
        Assert.Equal("loader", World.UntilLevel());
        Assert.Equal("stage1_1", GameControl.nextstep);
        // Starting chapter 0 resets the score to 0 and lifes to 15 and sets nextstep to
        // "stage1_1".
        Assert.Equal(0, GameControl.score);
        Assert.Equal(15, GameControl.lifes);
    }

    [Fact]
    public void HighScoreTableIsDrawn()
    {
        MainMenu m = Menu();
        // The table is drawn from the high-score values present at start; digits beyond a score's
        // length are hidden.
        Assert.Equal("j", m.hsnam0[0].lastAnim);
        Assert.Equal("r", m.hsnam0[11].lastAnim);
        Assert.False(m.hsnam0[0].hidden);
        Assert.Equal("7", m.hscore4[2].lastAnim);
        Assert.Equal("0", m.hscore4[4].lastAnim);
        Assert.True(m.hscore4[1].hidden);
        Assert.Equal("1", m.hscore0[0].lastAnim);
    }

    [Fact]
    public void PromotionBannerOnTheFirstStarts()
    {
        Menu(0);
        Assert.Equal(1, PlayerPrefs.GetInt("showmoreatstart"));
        Assert.Equal(9, GameControl.viewmode);
        World.Frames(100);
        World.Click("banner1");
        // Clicking the banner opens a store link, and "close" returns to the main screen.
        Assert.StartsWith("market://", Application.openedURL);
        World.Click("close");
        Assert.Equal(0, GameControl.viewmode);
        Menu(5);
        Assert.Equal(0, GameControl.viewmode);
    }

    [Fact]
    public void SendAFriendAndRateThis()
    {
        Menu();
        GameControl.language = 1;
        World.Frames(100);
        World.Click("sendafriend");
        // With language 1 the mail text is German.
        Assert.Equal("Ich spiele gerade ein tolles Spiel...", Prime31.EtceteraAndroid.emailSubject);
        Assert.Contains("GRATIS", Prime31.EtceteraAndroid.emailBody);
        Go("ButtonOptions");
        World.Click("ButtonORatethis");
        // Rate-this asks with the question kept in GameControl.reviewquestion.
        Assert.Equal(GameControl.reviewquestion, Prime31.EtceteraAndroid.reviewTitle);
    }
}
