// Stand-in for the Unity engine (UnityEngine): the built-in components and assets, as plain holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Texture : Object { }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool ignoreListenerVolume;
        public bool isPlaying;
        public AudioClip lastPlayed;
        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject o = GameObject.all.Find(g => g.active && g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float half = orthographicSize;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * half * Screen.width / Screen.height,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * half, c.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(o, Vector3.forward);
        }
    }

    public class AssetBundle : Object
    {
        public Object Load(string name, Type type) { return null; }
    }

    // There is no network here: every request is done at once with an error text.
    public class WWW : IDisposable
    {
        public bool isDone = true;
        public string error = "no network";
        public AssetBundle assetBundle;
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(); }
        public void Dispose() { }
    }
}
