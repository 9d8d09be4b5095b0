// The start: does the host's part for the boot scene, as Unity would when it loads the first
// scene. It makes the main camera and the object with GameControl, init and firstload, runs frames
// at firstload's frame rate until a level is asked for, then prints that level and the saved settings.
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject boot = new GameObject("GameControl");
        boot.AddComponent<GameControl>();
        boot.AddComponent<init>();
        firstload load = boot.AddComponent<firstload>();
        load.lanrodex = new GameObject("logo").AddComponent<PackedSprite>();
        Host.Frame(0);
        while (Application.loadedLevelName == "")
            Host.Frame(1f / Application.targetFrameRate);
        System.Console.WriteLine("level asked for: " + Application.loadedLevelName);
        System.Console.WriteLine("settings saved (setting-666):");
        System.Console.Write(PlayerPrefs.GetString("setting-666"));
    }
}
