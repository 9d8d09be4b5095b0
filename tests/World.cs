// Builds the scene objects that the scripts look up, as a scene load would, for the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class World
{
    static readonly List<(FieldInfo, object)> firstValues = new List<(FieldInfo, object)>();

    // Keeps the first values of the scripts' statics (GameControl's among them), before any test runs.
    [ModuleInitializer]
    internal static void KeepFirstValues()
    {
        foreach (Type t in typeof(GameControl).Assembly.GetTypes())
            if (t.Namespace != "UnityEngine" && !t.IsGenericTypeDefinition)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add((f, Copy(f.GetValue(null))));
    }

    static object Copy(object v) { return v is System.Array a ? a.Clone() : v; }

    // Empties the world and gives every script's statics their first values again.
    public static Camera Reset()
    {
        Host.Clear();
        foreach ((FieldInfo f, object v) in firstValues) f.SetValue(null, Copy(v));
        GameObject cam = Obj("Main Camera", 0, 0, "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<AudioSource>();
        return cam.AddComponent<Camera>();
    }

    public static GameObject Obj(string name, float x = 0, float y = 0, string tag = null)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        if (tag != null) g.tag = tag;
        return g;
    }

    public static BoxCollider Box(string name, float x, float y, float w = 1, float h = 1, string tag = null)
    {
        BoxCollider b = Obj(name, x, y, tag).AddComponent<BoxCollider>();
        b.size = new Vector3(w, h, 1);
        return b;
    }

    // An object with a sprite and the script T, its public fields wired; a prefab is kept out of play.
    public static T Add<T>(string name, float x = 0, float y = 0, bool prefab = false) where T : MonoBehaviour, new()
    {
        GameObject g = Obj(name, x, y);
        g.AddComponent<PackedSprite>();
        T script = g.AddComponent<T>();
        Wire(script);
        g.active = !prefab;
        return script;
    }

    public static GameObject Prefab<T>() where T : MonoBehaviour, new() { return Add<T>(typeof(T).Name, 0, 0, true).gameObject; }

    // Fills each empty public field as a scene would: sprites, clips, objects and arrays of them.
    public static void Wire(MonoBehaviour b)
    {
        foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(b) != null) continue;
            Vector3 at = b.transform.position;
            Type t = f.FieldType;
            if (t == typeof(PackedSprite))
                f.SetValue(b, f.Name == "sprite" && b.GetComponent<PackedSprite>() != null ? b.GetComponent<PackedSprite>() : Sprite(f.Name, at));
            else if (t == typeof(PackedSprite[]))
            {
                var a = new PackedSprite[20];
                for (int i = 0; i < a.Length; i++) a[i] = Sprite(f.Name + i, at);
                f.SetValue(b, a);
            }
            else if (t == typeof(AudioClip)) f.SetValue(b, new AudioClip { name = f.Name });
            else if (t == typeof(AudioClip[]))
            {
                var a = new AudioClip[110];
                for (int i = 0; i < a.Length; i++) a[i] = new AudioClip { name = f.Name + i };
                f.SetValue(b, a);
            }
            else if (t == typeof(GameObject)) { GameObject g = Obj(f.Name, at.x, at.y); g.AddComponent<AudioSource>(); f.SetValue(b, g); }
            else if (t == typeof(GameObject[])) f.SetValue(b, new GameObject[20]);
            else if (t == typeof(Camera)) f.SetValue(b, Camera.main);
            else if (t == typeof(AudioSource)) f.SetValue(b, Obj(f.Name, at.x, at.y).AddComponent<AudioSource>());
        }
    }

    static PackedSprite Sprite(string name, Vector3 at) { return Obj(name, at.x, at.y).AddComponent<PackedSprite>(); }

    // "SoundC" with its SoundControl and the prefabs of its pools, each with its effect script.
    public static SoundControl Sound()
    {
        GameObject g = Obj("SoundC");
        g.AddComponent<AudioSource>();
        SoundControl sc = g.AddComponent<SoundControl>();
        GameObject source = Obj("source");
        source.AddComponent<AudioSource>();
        source.active = false;
        sc.source = source;
        sc.gold = Prefab<FXgold>(); sc.flamm = Prefab<FXflamm>(); sc.fxpolar = Prefab<FXonce>();
        sc.firebl = Prefab<FireballLeft>(); sc.firebr = Prefab<FireballRight>(); sc.magma = Prefab<eMagma>();
        sc.batfireobj = Prefab<FXbatfire>(); sc.cocoL = Prefab<FXcocoL>(); sc.cocoR = Prefab<FXcocoR>();
        sc.watersplash = Prefab<FXonce>(); sc.smokefx = Prefab<FXsmoke>(); sc.fxrebirth = Prefab<FXrebirth>();
        sc.fxball = Prefab<FXball>();
        Wire(sc);
        sc.audios = new AudioClip[110];
        return sc;
    }

    // "GUIgame" with its GUIsprites, the bonus crystals' prefab among its sprites.
    public static GUIsprites Gui()
    {
        GUIsprites gs = Obj("GUIgame").AddComponent<GUIsprites>();
        gs.bonuscrysxxl = Prefab<FXbonuscrystals>().GetComponent<PackedSprite>();
        Wire(gs);
        return gs;
    }

    // A level's HUD and sound, started.
    public static GUIsprites Level()
    {
        Reset();
        Sound();
        GUIsprites gs = Gui();
        Host.Frame(0.02f);
        return gs;
    }

    public static void Frames(int n, float seconds = 0.02f)
    {
        for (int i = 0; i < n; i++) Host.Frame(seconds);
    }

    // Runs frames until a level is asked for, as the engine would then switch scenes; gives its name.
    public static string UntilLevel(int most = 300)
    {
        for (int i = 0; i < most && Application.loadedLevelName == ""; i++) Host.Frame(0.02f);
        return Application.loadedLevelName;
    }

    // The screen point over a place in the world, for the main camera as it stands.
    public static Vector2 ScreenPoint(Vector3 at)
    {
        Camera c = Camera.main;
        Vector3 p = c.transform.position;
        float h = c.orthographicSize, w = h * Screen.width / Screen.height;
        return new Vector2((at.x - p.x) / (2 * w) * Screen.width + Screen.width / 2f, (at.y - p.y) / (2 * h) * Screen.height + Screen.height / 2f);
    }

    // Fire1 released with the mouse over a place, for one frame.
    public static void Click(Vector3 at)
    {
        Input.mousePosition = ScreenPoint(at);
        Input.buttonsUp.Add("Fire1");
        Host.Frame(0.02f);
    }

    public static void Click(string button) { Click(GameObject.Find(button).transform.position); }

    // A finger on the screen over a button, in one phase, for one frame.
    public static void Finger(string button, TouchPhase phase = TouchPhase.Began, int id = 1)
    {
        Finger(GameObject.Find(button).transform.position, phase, id);
    }

    public static void Finger(Vector3 at, TouchPhase phase, int id = 1)
    {
        Input.touches = new[] { new UnityEngine.Touch { fingerId = id, position = ScreenPoint(at), phase = phase } };
        Host.Frame(0.02f);
        Input.touches = new UnityEngine.Touch[0];
    }

    // Delivers a trigger message from an object of the given tag, as the engine would.
    public static GameObject Trigger(Component target, string message, string tag, float x = 0, float y = 0)
    {
        GameObject other = Obj(tag, x, y, tag);
        target.gameObject.SendMessage(message, other.AddComponent<Collider>());
        return other;
    }
}
