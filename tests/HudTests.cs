/*
 * Drives GUIsprites and the level objects that feed it. Numbers are drawn digit by digit into
 * sprite arrays, with unused digits hidden. Other tests cover the weapon and magic icons,
 * achievement reporting, tutorial messages from MessageTrigger, and NextLevel, the exit that
 * counts crystals into a bonus and leads through the loader to the next chapter. Most tests set
 * GameControl values, call the matching Update method or run frames, then read lastAnim and
 * hidden.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
    [Fact]
    public void NumbersWeaponAndMagicAreDrawn()
    {
        GUIsprites gs = World.Level();
        // 42 is drawn as "4" and "2" in the first two slots, and the third slot is hidden.
        GameControl.crystals = 42; gs.Updatecrystals();
        Assert.Equal("4", gs.crys[0].lastAnim);
        Assert.Equal("2", gs.crys[1].lastAnim);
        Assert.True(gs.crys[2].hidden);
        // A negative life count is clamped to 0 and drawn as a single "0".
        GameControl.lifes = -3; gs.Updatelifes();
        Assert.Equal(0, GameControl.lifes);
        Assert.Equal("0", gs.life[0].lastAnim);
        Assert.True(gs.life[1].hidden);
        GameControl.score = 12345; gs.Updatescore();
        // 12345 fills all five score slots, with "5" in the last.
        Assert.Equal("5", gs.scores[4].lastAnim);
        GameControl.controler = 1; GameControl.weapon = 2; GameControl.bullets = 20;
        gs.Updateweapon();
        Assert.Equal(2, gs.weaponicon2.lastAnim);
        Assert.Equal(1, gs.firepow.lastAnim);
        Assert.False(gs.firepow.hidden);
        // With controler 1 the fire power sprite is shown at y -8.5.
        Assert.Equal(-8.5f, gs.firepow.transform.position.y);
        GameControl.weapon = 0; gs.Updateweaponcount();
        Assert.True(gs.firepow.hidden);
        // A fireball count of 12 is drawn as "1" and "2"; magic[1] at 1 makes icon2 animate, while
        // magic[3] at 0 leaves icon3 still.
        GameControl.fireball = 12; GameControl.magic[1] = 1; GameControl.magic[3] = 0;
        gs.Updatemagic();
        Assert.Equal("1", gs.numsmagic[0].lastAnim);
        Assert.Equal("2", gs.numsmagic[1].lastAnim);
        Assert.True(gs.numsmagic[6].hidden);
        Assert.True(gs.icon2.IsAnimating() && !gs.icon3.IsAnimating());
    }

    [Fact]
    public void AchievementAlreadyUnlockedIsReportedUnderItsOwnId()
    {
        World.Level();
        // Achievement 5 is already unlocked, and saving 5 again must report under index 5, not
        // index 0.
        GameControl.gamecenter = 1; GameControl.achievements[5] = 1; GameControl.saveachievement = 5;
        Host.Frame(0.02f);
        Assert.Equal(1, GameControl.reportachievement[5]);
        Assert.Equal(0, GameControl.reportachievement[0]);
    }

    [Fact]
    public void TutorialMessageShowsOnce()
    {
        GUIsprites gs = World.Level();
        MessageTrigger first = World.Obj("msg").AddComponent<MessageTrigger>();
        first.gameObject.AddComponent<Renderer>();
        first.message = 4;
        MessageTrigger again = World.Obj("msg2").AddComponent<MessageTrigger>();
        again.message = 4;
        again.gameObject.AddComponent<Renderer>();
        Host.Frame(0.02f);
        // The trigger's renderer is switched off at start, so the trigger itself is not seen.
        Assert.False(first.renderer.enabled);
        World.Trigger(first, "OnTriggerEnter", "Player");
        Assert.False(first.gameObject.active);
        Host.Frame(0.02f);
        Assert.Equal(4, gs.messages.lastAnim);
        Assert.False(gs.messages.hidden);
        Assert.Equal(1, GameControl.messagedone[4]);
        // 500 frames is long enough for the message to time out and clear showmessage.
        World.Frames(500);
        Assert.True(gs.messages.hidden);
        Assert.Equal(0, GameControl.showmessage);
        // A second trigger for message 4 shows nothing, since messagedone[4] is already 1.
        World.Trigger(again, "OnTriggerEnter", "Player");
        Assert.Equal(0, GameControl.showmessage);
        Assert.True(again.gameObject.active);
    }

    static NextLevel Exit()
    {
        NextLevel exit = World.Obj("exit").AddComponent<NextLevel>();
        Host.Frame(0.02f);
        return exit;
    }

    [Fact]
    public void LevelExitCountsCrystalsAndOpensTheNextChapter()
    {
        GUIsprites gs = World.Level();
        SoundControl sc = GameObject.Find("SoundC").GetComponent<SoundControl>();
        NextLevel exit = Exit();
        // isground 1 is needed; the test below with isground 0 shows the exit then does nothing.
        GameControl.chapter = 2; GameControl.crystals = 3; GameControl.score = 100; GameControl.isground = 1;
        World.Trigger(exit, "OnTriggerStay", "Player");
        Assert.Equal(1, GameControl.countcrystals);
        Assert.Equal(sc.music[2], sc.source0.audio.lastPlayed);
        Assert.False(exit.gameObject.active);
        World.Frames(20);
        // Three crystals give a bonus of 150 (3 × 50), added to the score: 100 + 150 = 250.
        Assert.Equal(150, GameControl.bonus);
        Assert.Equal(250, GameControl.score);
        Assert.Equal("1", gs.bonusnums[0].lastAnim);
        GameControl.nextstep = "nextlevel";
        // "nextlevel" goes through the loader, moves chapter 2 to 3 and sets the next stage to
        // "stage4_1".
        Assert.Equal("loader", World.UntilLevel());
        Assert.Equal(3, GameControl.chapter);
        Assert.Equal("stage4_1", GameControl.nextstep);
        // locked[3] is set to 1 by hand, and loaddata brings back 0, so the exit saved chapter 3
        // as open.
        GameControl.locked[3] = 1;
        SystemManager.loaddata();
        Assert.Equal(0, GameControl.locked[3]);
    }

    [Fact]
    public void ExitInTheAirStartsNothing()
    {
        World.Level();
        NextLevel exit = Exit();
        GameControl.isground = 0;
        World.Trigger(exit, "OnTriggerStay", "Player");
        Assert.Equal(0, GameControl.countcrystals);
        Assert.True(exit.gameObject.active);
    }

    [Fact]
    public void FadeLeadsToGameOverOrTheMenu()
    {
        World.Level();
        GameControl.nextstep = "gameover"; GameControl.fade = 1; GameControl.fader = 0;
        Assert.Equal("gameover", World.UntilLevel());
        World.Level();
        GameControl.language = 3;
        GameControl.nextstep = "gameoverfrompause"; GameControl.fade = 1; GameControl.fader = 0;
        // Language 3 picks the "FR" main menu.
        Assert.Equal("mainFR", World.UntilLevel());
    }
}
