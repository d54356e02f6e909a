// Part of a stand-in for the Unity engine: objects, with Unity's rule that a destroyed object
// compares equal to null, and their copying by Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool IsDead { get { return destroyed; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.IsDead;
            bool bNull = (object)b == null || b.IsDead;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        // Takes effect at the end of the frame.
        public static void Destroy(Object o)
        {
            if ((object)o != null)
            {
                Engine.destroyQueue.Add(o);
            }
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            // Any object is accepted, and its root is the one kept; Unity applies
            // DontDestroyOnLoad only to root objects or components on them, and warns otherwise.
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                T c = go.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.components.OfType<T>());
                }
            }
            return found.ToArray();
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        // Copies the object with its children and components; references into the original point
        // into the copy.
        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.awakeHeld++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = source.transform.position;
                copy.transform.localRotation = source.transform.rotation;
                copy.transform.localScale = source.transform.localScale;
            }
            finally
            {
                Engine.awakeHeld--;
            }
            copy.AwakeTree();
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            if (source.transform is RectTransform)
            {
                copy.UseRectTransform();
                ((RectTransform)copy.transform).anchoredPosition = ((RectTransform)source.transform).anchoredPosition;
                ((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            }
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        // The engine's own components keep all their state; a script keeps its public fields,
        // as Unity copies only what it serializes.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Here any public field is copied whatever its type, and no private field of a
                    // script is; Unity copies only serializable types, and also private fields
                    // marked for serialization.
                    if ((engineType || f.IsPublic) && !f.IsDefined(typeof(NonSerializedAttribute)))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            Material material = value as Material;
            if ((object)material != null)
            {
                // Each renderer has its own material.
                return new Material(material.shader) { color = material.color };
            }
            if (value is Events.UnityEvent)
            {
                // Listeners added at run time are not copied.
                return Activator.CreateInstance(value.GetType());
            }
            // A List or other class value is shared between original and copy here; Unity gives
            // the clone its own copy of a serialized list or serializable class.
            return value;
        }

        /// <summary>
        /// The name alone is returned; Unity's ToString also adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }
}
