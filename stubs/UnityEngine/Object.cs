// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours.
// A plain stand-in that lets the scripts run: no rendering, no physics simulation, no scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return (object)o != null; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            var map = new Dictionary<object, object> { { source, copy } };
            copy.components.Clear();
            foreach (Component c in source.components)
            {
                Component cc = (Component)c.CloneMembers();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Component cc in copy.components)
                for (Type t = cc.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(cc);
                        if (v is System.Array a && a.Rank == 1)
                        {
                            a = (System.Array)a.Clone();
                            for (int i = 0; i < a.Length; i++)
                                if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out object m)) a.SetValue(m, i);
                            f.SetValue(cc, a);
                        }
                        else if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(cc, mapped);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component cc in copy.components)
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.routines = new List<IEnumerator>(); }
            copy.active = true;
            Host.AwakeAll(copy);
            return (Object)map[original];
        }

        internal object CloneMembers() { return MemberwiseClone(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<IEnumerator> routines = new List<IEnumerator>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
            return new Coroutine();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get { return GetComponent<Transform>(); } }
        public GameObject gameObject { get { return this; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.active && g.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = Host.FindMethod(c.GetType(), methodName);
                if (m != null) m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }
    }

    public class Transform : Component
    {
        // Set by the host, as a scene load does; a child follows its parent's position.
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 position { get { return parent ? parent.position + localPosition : localPosition; } set { localPosition = parent ? value - parent.position : value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
        public void LookAt(Vector3 target) { rotation = Quaternion.FromToRotation(Vector3.forward, target - position); }
    }
}
