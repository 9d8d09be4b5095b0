/*
 * Builds a level with a PlayerScript on a 200-wide ground and checks it against touches, tilt,
 * springboards, enemy hits, hazards, respawns and the pause menu. Player lays out the boxes named
 * in Buttons on a grid in front of the camera, so World.Finger can touch each one by name through
 * ScreenPoint. The tests set GameControl statics by hand, send a touch or a trigger, run frames,
 * and read back the statics, the rigidbody and the sprites. Every test starts from World.Reset
 * inside Player, so values one test changes never reach the next.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// Twenty names, laid out ten to a row by the loop in Player.
    /// </summary>
    static readonly string[] Buttons =
    {
        "runleft", "runright", "HUD_arrowUP", "HUD_weapon", "GuiMagicball", "CloseMagic", "Icon1", "Icon2", "Icon3", "Icon4", "Icon5", "Icon6",
        "PausePress", "ContBut", "PauseQuitBut", "TutorialonoffButton", "MusicVol1", "MusicVol2", "MusicVol3", "MusicVol4",
    };

    // A level with the player standing on the ground, the HUD buttons in front of the camera.
    public static PlayerScript Player(int controler = 1)
    {
        World.Reset();
        // controler is set after Reset, which would otherwise restore it. The tilt test passes -1.
        GameControl.controler = controler;
        World.Sound();
        World.Gui();
        // These objects are created by name only and carry no components.
        foreach (string n in new[] { "HUD", "Arcade", "Balance", "sky", "clouds" }) World.Obj(n);
        World.Box("ground", 0, 0, 200, 2);
        // The ground box is centred at y 0 and is 2 high, so its top is at y 1. The player starts
        // at y 2.1, just above it.
        GameObject p = World.Obj("player", 0, 2.1f, "Player");
        p.AddComponent<Rigidbody>();
        p.AddComponent<AudioSource>();
        PlayerScript ps = p.AddComponent<PlayerScript>();
        ps.ballsource = World.Prefab<Ball>();
        GameObject bar = World.Obj("icebar", 0, 0, "ice");
        bar.AddComponent<BoxCollider>();
        // The inactive ice bar is the template the player's ice drawing builds from.
        bar.active = false;
        ps.newboxsource = bar;
        World.Wire(ps);
        foreach (PackedSprite s in new[] { ps.ingamebanner, ps.ingameremove })
        {
            s.gameObject.AddComponent<BoxCollider>();
            // Both banner sprites get colliders and are parked at y 500, far from the button rows.
            s.transform.position = new Vector3(0, 500, 0);
        }
        for (int i = 0; i < Buttons.Length; i++)
            World.Box(Buttons[i], -9.5f + (i % 10) * 2, 6 + (i / 10) * 2, 1.5f, 1.5f).transform.position += new Vector3(0, 0, -5);
        // Sixty frames let the player settle onto the ground before the test acts.
        World.Frames(60);
        return ps;
    }

    [Fact]
    public void RunButtonsAndJumpMoveThePlayer()
    {
        PlayerScript ps = Player();
        World.Finger("runright");
        World.Frames(5);
        Assert.True(ps.rigidbody.velocity.x > 1);
        // The right finger is lifted before the left one goes down, so only one run button is held
        // at a time.
        World.Finger("runright", TouchPhase.Ended);
        World.Finger("runleft");
        World.Frames(10);
        Assert.True(ps.rigidbody.velocity.x < -1);
        World.Finger("runleft", TouchPhase.Ended);
        World.Frames(10);
        // After ten frames with no finger, the player is on the ground again, which the jump
        // needs.
        Assert.Equal(1, GameControl.isground);
        float y = ps.transform.position.y;
        World.Finger("HUD_arrowUP");
        // A single frame with a finger on the jump button already gives an upward speed above 10.
        Assert.True(ps.rigidbody.velocity.y > 10);
        Assert.True(ps.transform.position.y > y);
    }

    [Fact]
    public void TiltMovesThePlayerWithTheBalanceControl()
    {
        PlayerScript ps = Player(-1);
        // With controler -1, a tilt of -0.5 on the y axis drives the player to the right.
        Input.acceleration = new Vector3(0, -0.5f, 0);
        World.Frames(5);
        Assert.True(ps.rigidbody.velocity.x > 1);
    }

    [Fact]
    public void SpringboardThrowsThePlayerUp()
    {
        PlayerScript ps = Player();
        // The springboard script sits at y 0. The "board" box tagged pJumper is what the stay
        // message refers to.
        pJumper spring = World.Add<pJumper>("spring", 0, 0);
        spring.jheight = 20;
        World.Box("board", 0, 1.2f, 2, 0.4f, "pJumper");
        Host.Frame(0.02f);
        World.Trigger(spring, "OnTriggerStay", "Player");
        Assert.Equal(0, spring.sprite.lastAnim);
        Host.Frame(0.02f);
        // One frame after the stay, the player's upward speed equals jheight exactly.
        Assert.Equal(20, ps.rigidbody.velocity.y);
    }

    [Fact]
    public void TouchOnNoButtonDoesNothing()
    {
        PlayerScript ps = Player();
        Vector3 at = ps.transform.position;
        // y 14 is above both button rows, which are centred at y 6 and 8 and are 1.5 high. The
        // touch hits nothing, so nothing changes.
        World.Finger(new Vector3(0, 14, 0), TouchPhase.Began);
        World.Frames(5);
        Assert.Equal(at, ps.transform.position);
        Assert.Equal(0, ps.rigidbody.velocity.x);
        Assert.Equal(-1, GameControl.selectmagic);
        Assert.NotEqual(1, GameControl.paused);
    }

    [Fact]
    public void WeaponButtonFiresFlameFireballOrRainbow()
    {
        PlayerScript ps = Player();
        SoundControl sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
        World.Finger("HUD_weapon");
        Assert.True(ps.fxfire.IsAnimating());
        // The first press with the default weapon shows the flame effect and plays clip 9.
        Assert.Equal(ps.audios[9], ps.audio.lastPlayed);
        World.Frames(20);
        GameControl.weapon = 1; GameControl.fireball = 3; GameControl.magic[1] = 1;
        World.Finger("HUD_weapon");
        // With weapon 1, a press spends one of the three fireballs and places the right fireball
        // from the sound pool at x 2.
        Assert.Equal(2, GameControl.fireball);
        Assert.Equal(2, sc.newfirebr[0].transform.position.x, 0);
        GameControl.weapon = 2; GameControl.rainbow = 1;
        World.Frames(5);
        World.Finger("HUD_weapon");
        // With weapon 2 and one rainbow, a press spends it, brings the rainbow sprite into view,
        // and drops the weapon back to 1.
        Assert.Equal(0, GameControl.rainbow);
        Assert.Equal(1, GameControl.weapon);
        Assert.True(ps.rainbow.transform.position.x > -100);
        // The last fireball switches to the rainbow without casting it.
        GameControl.fireball = 1; GameControl.rainbow = 2;
        World.Frames(40);
        World.Finger("HUD_weapon");
        Assert.Equal(0, GameControl.fireball);
        Assert.Equal(2, GameControl.weapon);
        Assert.Equal(2, GameControl.rainbow);
    }

    [Fact]
    public void MagicSelectorChoosesWeaponsAndCastsSpells()
    {
        PlayerScript ps = Player();
        // magic holds six entries. Index 2 is 0, while the entries behind Icon4 to Icon6 are 1 at
        // the start.
        GameControl.fireball = 5; GameControl.magic = new[] { 1, 1, 0, 1, 1, 1 };
        World.Finger("GuiMagicball");
        Assert.Equal(1, GameControl.selectmagic);
        World.Finger("Icon2");
        Assert.Equal(1, GameControl.weapon);
        // Choosing an icon also closes the selector by setting selectmagic back to -1.
        Assert.Equal(-1, GameControl.selectmagic);
        World.Frames(10);
        World.Finger("GuiMagicball");
        World.Finger("Icon4");
        Assert.Equal(10, GameControl.bubble, 0);
        // Icon4 sets bubble to 10 and uses up magic[3].
        Assert.Equal(0, GameControl.magic[3]);
        World.Frames(10);
        World.Finger("GuiMagicball");
        World.Finger("Icon5");
        Assert.Equal(5, GameControl.ball);
        Host.Frame(0.02f);
        // Icon5 sets ball to 5, and the ball object is active one frame later.
        Assert.True(ps.ball.active);
        World.Frames(10);
        World.Finger("GuiMagicball");
        World.Finger("Icon6");
        Assert.Equal(0, GameControl.magic[5]);
        World.Frames(10);
        // The drag starts 4 left and 3 below the camera's centre and runs 3 units to the right.
        // Icon6 has just used up magic[5].
        Vector3 from = Camera.main.transform.position + new Vector3(-4, -3, 0), to = from + new Vector3(3, 0, 0);
        World.Finger(from, TouchPhase.Began);
        Assert.Equal(1, GameControl.draw);
        World.Finger(to, TouchPhase.Moved);
        Assert.Equal(from.x, ps.ice[0].transform.position.x, 1);
        // Began sets draw to 1. Moved stretches ice[0] from the start point to a z scale above 2.
        // Ended clears draw.
        Assert.True(ps.ice[0].transform.localScale.z > 2);
        World.Finger(to, TouchPhase.Ended);
        Assert.Equal(0, GameControl.draw);
    }

    [Fact]
    public void EnemyContactKnocksBackAndBlinks()
    {
        PlayerScript ps = Player();
        GameControl.contact = 1; GameControl.cdir = -1;
        Host.Frame(0.02f);
        // A contact with cdir -1 gives a knock of (-6,6) in one frame and starts smoke animation 4
        // and the invulnerable time. Within three frames the smoke blinks below full alpha. lifes
        // stays 15.
        Assert.Equal(-6, ps.rigidbody.velocity.x);
        Assert.Equal(6, ps.rigidbody.velocity.y);
        Assert.Equal(4, ps.smok.lastAnim);
        Assert.True(GameControl.invultime > 0);
        World.Frames(3);
        Assert.True(ps.smok.color.a < 1);
        Assert.Equal(15, GameControl.lifes);
    }

    [Theory]
    [InlineData("water")]
    [InlineData("lava")]
    [InlineData("death")]
    public void HazardCostsALifeAndRespawnsAtTheNest(string hazard)
    {
        PlayerScript ps = Player();
        pNest nest = World.Add<pNest>("nest", 50, 2);
        Host.Frame(0.02f);
        World.Trigger(nest, "OnTriggerEnter", "Player");
        Assert.Equal(50, GameControl.respawnx);
        // The hazard box is centred at y 3.5 and 4 high, so it spans y 1.5 to 5.5 and covers the
        // player at y 2.1.
        World.Box(hazard, 0, 3.5f, 6, 4, hazard);
        World.Frames(2);
        Assert.Equal(14, GameControl.lifes);
        World.Frames(150);
        Assert.Equal(50, ps.transform.position.x);
        // The first two frames cost one life, 15 to 14. After 150 more frames the player stands at
        // the nest's x with still 14, so staying in the hazard costs no further life.
        Assert.Equal(14, GameControl.lifes);
    }

    [Fact]
    public void LeavingTheLevelRespawnsWithoutALifeLost()
    {
        PlayerScript ps = Player();
        GameControl.respawnx = 30; GameControl.respawny = 3;
        RESPAWNxxl bounds = World.Obj("bounds").AddComponent<RESPAWNxxl>();
        // An exit from a "trigger"-tagged object sends the player back to the set respawn point.
        // lifes stays 15, unlike the hazards.
        World.Trigger(bounds, "OnTriggerExit", "trigger");
        World.Frames(150);
        Assert.Equal(30, ps.transform.position.x);
        Assert.Equal(15, GameControl.lifes);
    }

    [Fact]
    public void LastLifeLostLeadsToGameOver()
    {
        Player();
        // With one life left, the water costs it, sets dead to 1 and asks for the "gameover"
        // level.
        GameControl.lifes = 1;
        World.Box("water", 0, 3.5f, 6, 4, "water");
        World.Frames(3);
        Assert.Equal(1, GameControl.dead);
        Assert.Equal("gameover", GameControl.nextstep);
        Assert.Equal("gameover", World.UntilLevel());
    }

    [Fact]
    public void PauseMenu()
    {
        Player();
        GameObject control = World.Obj("GameControl");
        // The pause test adds the GameControl and init components, which the other tests do
        // without.
        control.AddComponent<GameControl>();
        control.AddComponent<init>();
        SoundControl sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
        World.Finger("PausePress");
        Assert.Equal(1, GameControl.paused);
        World.Frames(30);
        Assert.Equal(1, GameControl.freeze);
        // Thirty frames after the pause press, freeze is 1 and the time scale has dropped below
        // 0.1.
        Assert.True(Time.timeScale < 0.1f);
        World.Finger("MusicVol2");
        Assert.Equal(2, GameControl.loudness);
        // Volume step 2 sets loudness to 2 and the music volume to 0.5.
        Assert.Equal(0.5f, sc.audio.volume);
        World.Finger("TutorialonoffButton");
        Assert.Equal(-1, GameControl.tutorial);
        GameControl.tutorial = 1;
        // The test sets tutorial to 1 after switching it off, and loaddata brings back -1, so the
        // switch was saved.
        SystemManager.loaddata();
        Assert.Equal(-1, GameControl.tutorial);
        World.Finger("ContBut");
        World.Frames(10);
        Assert.Equal(-1, GameControl.paused);
        Assert.Equal(0, GameControl.freeze);
        // Continuing clears the pause and freeze and sets the time scale to 2.5.
        Assert.Equal(2.5f, Time.timeScale);
        World.Finger("PausePress");
        World.Finger("PauseQuitBut");
        Assert.Equal("mainEN", World.UntilLevel());
    }
}
