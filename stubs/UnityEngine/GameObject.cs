// Part of a stand-in for the Unity engine: game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept, prefab;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        // UI objects carry a RectTransform in place of the plain Transform.
        internal void UseRectTransform()
        {
            if (transform is RectTransform)
            {
                return;
            }
            RectTransform rt = new RectTransform();
            rt.go = this;
            rt.TakeOver(transform);
            components[components.IndexOf(transform)] = rt;
            transform = rt;
        }

        internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }

        public bool activeSelf
        {
            get { return active; }
            internal set { active = value; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating here only runs Awake on components that have not had it, and deactivating
        /// sends nothing; Unity also calls OnEnable on activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value)
            {
                AwakeTree();
            }
        }

        // Awake for every component that has not had it, once the object is active in the scene.
        internal void AwakeTree()
        {
            if (Engine.awakeHeld > 0 || !activeInHierarchy || IsPrefab)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null)
                {
                    m.DoAwake();
                }
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.AwakeTree();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.type == typeof(RectTransform))
                {
                    UseRectTransform();
                }
                else if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null && Engine.awakeHeld == 0 && activeInHierarchy && !IsPrefab)
            {
                m.DoAwake();
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.IsDead)
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        // Depth first, this object first; inactive objects are left out.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T && !c.IsDead)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Collect(found);
            }
        }

        /// <summary>
        /// A tag with no match gives null, and any tag string is accepted; Unity throws when the
        /// tag is not one defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        internal override bool IsDead { get { return destroyed || ((object)go != null && go.destroyed); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public AudioSource audio { get { return go.audio; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so setting it calls neither OnEnable nor OnDisable; in
        /// Unity, changing enabled calls them.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        internal void DoAwake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
        }

        // Calls the method after time seconds of game time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, body = routine };
            Engine.routines.Add(r);
            Engine.Resume(r);
            // The returned Coroutine is empty and not tied to the routine, so it cannot be yielded
            // on or passed to stop it; Unity's handle can be used for both.
            return new Coroutine();
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
