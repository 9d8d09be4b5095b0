using UnityEngine;
using Xunit;

public class BootTests
{
    static firstload Boot()
    {
        World.Reset();
        GameObject boot = new GameObject("GameControl");
        boot.AddComponent<GameControl>();
        boot.AddComponent<init>();
        firstload load = boot.AddComponent<firstload>();
        load.lanrodex = new GameObject("logo").AddComponent<PackedSprite>();
        return load;
    }

    [Fact]
    public void FreshInstallCreatesSettingsAndAsksForLoadit()
    {
        firstload load = Boot();
        GameControl.controler = -1;
        Host.Frame(0.02f);
        Assert.Contains("Int32\n1\n", PlayerPrefs.GetString("setting-666"));
        Assert.Equal(1, GameControl.controler);
        Assert.Equal("", Application.loadedLevelName);
        for (int i = 0; i < 60 && Application.loadedLevelName == ""; i++) Host.Frame(0.05f);
        Assert.Equal("loadit", Application.loadedLevelName);
        Assert.True(load.lanrodex.color.a < 0.1f);
    }

    [Fact]
    public void SavedRecordIsReadBackAndKept()
    {
        Boot();
        GameControl.language = 2; GameControl.controler = -1;
        SystemManager.savedata();
        GameControl.language = 1; GameControl.controler = 1;
        Host.Frame(0.02f);
        Assert.Equal(2, GameControl.language);
        Assert.Equal(-1, GameControl.controler);
        SystemManager.loaddata();
        Assert.Equal(2, GameControl.language);
    }
}
