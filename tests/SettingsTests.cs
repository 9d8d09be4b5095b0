/*
 * Checks that SystemManager.savedata writes GameControl's language, controls, locks, high scores
 * and version, so that loaddata brings them back. It also checks that loaddata with no record sets
 * exists to 0.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SavedRecordReadsBack()
    {
        World.Reset();
        GameControl.language = 3; GameControl.controler = -1; GameControl.locked[4] = 0;
        GameControl.hsnames[2] = "abc"; GameControl.hsscores[2] = 4321; GameControl.version = 1.5f;
        SystemManager.savedata();
        // Every saved value is changed before loading, so each assert shows that the value came
        // from the record.
        GameControl.language = 1; GameControl.controler = 1; GameControl.locked[4] = 1;
        GameControl.hsnames[2] = "x"; GameControl.hsscores[2] = 0; GameControl.version = 1;
        SystemManager.loaddata();
        Assert.Equal(1, GameControl.exists);
        Assert.Equal(3, GameControl.language);
        Assert.Equal(-1, GameControl.controler);
        Assert.Equal(0, GameControl.locked[4]);
        Assert.Equal("abc", GameControl.hsnames[2]);
        Assert.Equal(4321, GameControl.hsscores[2]);
        Assert.Equal(1.5f, GameControl.version);
    }

    [Fact]
    public void NoRecordSetsExistsToZero()
    {
        World.Reset();
        GameControl.exists = 1;
        SystemManager.loaddata();
        Assert.Equal(0, GameControl.exists);
    }
}
