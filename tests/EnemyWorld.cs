// A level strip for the enemies: ground, "SoundC" and "GUIgame", the player at GameControl.px/py.
using UnityEngine;
using Xunit;

public static class EnemyWorld
{
    public static SoundControl Level(int px = 0, int py = 1)
    {
        World.Reset();
        SoundControl sc = World.Sound();
        World.Gui();
        World.Box("ground", 0, -1, 400, 2);
        GameControl.px = px; GameControl.py = py;
        Host.Frame(0.02f);
        return sc;
    }

    // The script placed and wired, setup doing what the scene sets on it, started and woken by "near".
    public static T Enemy<T>(float x, float y = 1, System.Action<T> setup = null) where T : MonoBehaviour, new()
    {
        T e = World.Add<T>(typeof(T).Name, x, y);
        if (setup != null) setup(e);
        Host.Frame(0.02f);
        World.Trigger(e, "OnTriggerEnter", "near");
        return e;
    }

    // Hits of the tag until it falls, at most n; gives how many it took.
    public static int HitUntilDead(Component e, string tag, int n = 12)
    {
        for (int i = 1; i <= n; i++)
        {
            World.Trigger(e, "OnTriggerEnter", tag, GameControl.px, GameControl.py);
            if (!e.gameObject.active) return i;
            Host.Frame(0.02f);
        }
        return -1;
    }

    public static int GoldNear(SoundControl sc, float x)
    {
        int n = 0;
        foreach (GameObject g in sc.newgold) if (g != null && Mathf.Abs(g.transform.position.x - x) < 4) n++;
        return n;
    }

    // The walker's own path: wakes near the player and walks, a side contact costs a life, hits kill it.
    public static void Walker<T>(float x = 12, int dist = 0, float y = 1) where T : MonoBehaviour, new()
    {
        SoundControl sc = Level();
        T e = Enemy<T>(x, y, t => { if (dist > 0) typeof(T).GetField("dist").SetValue(t, dist); });
        World.Frames(40);
        Assert.NotEqual(new Vector3(x, y, 0), e.transform.position);
        GameControl.px = (int)e.transform.position.x; GameControl.py = (int)e.transform.position.y;
        World.Trigger(e, "OnTriggerEnter", "Player");
        World.Frames(15);
        Assert.Equal(14, GameControl.lifes);
        Assert.Equal(1, GameControl.contact);
        float at = e.transform.position.x;
        Assert.True(HitUntilDead(e, "ball") > 0);
        Assert.True(GoldNear(sc, at) > 0);
    }
}
