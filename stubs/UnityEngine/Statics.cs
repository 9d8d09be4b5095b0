// Stand-in for the Unity engine (UnityEngine): time, input, raycasts, settings store and the
// application, as plain state that the host (Host) sets and reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, realtimeSinceStartup, deltaTime, timeScale = 1;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Raycast(origin, direction, out hit, float.PositiveInfinity);
        }

        // A miss leaves the caller's hit as it is, as the scripts expect when they read it after one.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            System.Runtime.CompilerServices.Unsafe.SkipInit(out hit);
            Vector3 d = direction.normalized;
            bool found = false;
            float best = distance;
            foreach (GameObject g in GameObject.all.ToArray())
            {
                if (!g.active) continue;
                foreach (Component c in g.components)
                {
                    if (!(c is BoxCollider box)) continue;
                    Vector3 s = g.transform.localScale, p = g.transform.position + box.center;
                    Vector3 half = new Vector3(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y), Math.Abs(box.size.z * s.z)) / 2;
                    // The ray turned into the box's frame by its rotation about z; the normal is turned back.
                    float a = g.transform.rotation.eulerAngles.z * Mathf.Deg2Rad, cos = Mathf.Cos(a), sin = Mathf.Sin(a);
                    Vector3 q = origin - p;
                    float[] o = { q.x * cos + q.y * sin, q.y * cos - q.x * sin, q.z }, dir = { d.x * cos + d.y * sin, d.y * cos - d.x * sin, d.z }, h = { half.x, half.y, half.z };
                    float tmin = 0, tmax = float.PositiveInfinity;
                    int axis = -1;
                    bool inside = true, miss = false;
                    for (int i = 0; i < 3 && !miss; i++)
                    {
                        if (Math.Abs(o[i]) > h[i]) inside = false;
                        if (Math.Abs(dir[i]) < 1e-9f) { if (Math.Abs(o[i]) > h[i]) miss = true; continue; }
                        float t1 = (-h[i] - o[i]) / dir[i], t2 = (h[i] - o[i]) / dir[i];
                        if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                        if (t1 > tmin) { tmin = t1; axis = i; }
                        if (t2 < tmax) tmax = t2;
                        if (tmin > tmax) miss = true;
                    }
                    if (miss || inside || axis < 0 || tmin > best) continue;
                    best = tmin;
                    found = true;
                    float[] n = { 0, 0, 0 };
                    n[axis] = dir[axis] > 0 ? -1 : 1;
                    hit = new RaycastHit { point = origin + d * tmin, distance = tmin, normal = new Vector3(n[0] * cos - n[1] * sin, n[0] * sin + n[1] * cos, n[2]), collider = box };
                }
            }
            return found;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string loadedLevelName = "";
        public static string openedURL;
        public static void LoadLevel(string name) { loadedLevelName = name; }
        public static void OpenURL(string url) { openedURL = url; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static Touch[] touches = new Touch[0];
        public static HashSet<string> buttonsUp = new HashSet<string>();
        public static int touchCount { get { return touches.Length; } }
        public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720, sleepTimeout;
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
    }

    // The game's resources (its sound files) are not here: a load gives a blank clip of that name.
    public static class Resources
    {
        public static Object Load(string path) { return new AudioClip { name = path }; }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Android phone";
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> store = new Dictionary<string, object>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return store.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { store[key] = value; }
        public static void SetString(string key, string value) { store[key] = value; }
    }

    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    public sealed class ExecuteInEditMode : Attribute { }
}
