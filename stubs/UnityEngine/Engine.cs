// Part of a stand-in for the Unity engine. Engine is the stand-in's own class, not Unity's: the host
// (the example or a test) uses it to register scenes, run frames, work the input and make prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double due; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double due; public int frame; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<Routine> routines = new List<Routine>();
        internal static int awakeHeld;
        internal static double time;
        static int frameCount;
        static int pendingLevel = -1;
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Destroys every object and clears scenes, time, input and PlayerPrefs.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            scenes.Clear();
            Physics.touching.Clear();
            Input.Reset();
            PlayerPrefs.ints.Clear();
            Time.timeScale = 1;
            time = 0;
            frameCount = 0;
            pendingLevel = -1;
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            Screen.lockCursor = false;
        }

        // Scenes are registered in build order: a name and the code that builds it.
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : null;
        }

        internal static int SceneIndex(string name)
        {
            return scenes.FindIndex(s => s.Key == name);
        }

        internal static void RequestLoad(int index)
        {
            if (SceneName(index) == null)
            {
                Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pendingLevel = index;
        }

        // Loads a scene at once, as the engine does at the start or at the end of a frame.
        public static void Load(string name)
        {
            int index = SceneIndex(name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    DestroyNow(go);
                }
            }
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            scenes[index].Value();
        }

        // An object outside the scene: Instantiate copies it, it gets no messages and Find does
        // not see it. Parent children to it before adding their components.
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(go => !go.destroyed && !go.IsPrefab).ToArray();
        }

        static MonoBehaviour[] Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour)
                    {
                        list.Add((MonoBehaviour)c);
                    }
                }
            }
            return list.ToArray();
        }

        static bool Runs(MonoBehaviour m)
        {
            return !m.IsDead && m.enabled && m.gameObject.activeInHierarchy;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.started && Runs(m))
                {
                    Send(m, message);
                }
            }
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.awoken && !m.started && Runs(m))
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
        }

        // One frame of 0.02 s.
        public static void Frame()
        {
            CallStarts();
            if (Time.timeScale > 0)
            {
                // Here FixedUpdate runs once in every frame while timeScale is above zero, and
                // each frame lasts 0.02 s times timeScale; Unity measures real frame time and runs
                // FixedUpdate once per elapsed fixed step, so at timeScale 0.5 this stub runs it
                // twice as often.
                Time.deltaTime = Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            time += Time.deltaTime;
            frameCount++;
            CallStarts();
            Call("Update");
            RunInvokes();
            RunRoutines();
            Call("LateUpdate");
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            if (pendingLevel >= 0)
            {
                int index = pendingLevel;
                pendingLevel = -1;
                Load(scenes[index].Key);
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / 0.02); i++)
            {
                Frame();
            }
        }

        static void RunInvokes()
        {
            Timer next;
            while ((next = invokes.Where(t => t.due <= time + 1e-6).OrderBy(t => t.due).FirstOrDefault()) != null)
            {
                invokes.Remove(next);
                if (!next.owner.IsDead)
                {
                    Send(next.owner, next.method);
                }
            }
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.IsDead || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.frame < frameCount && r.due <= time + 1e-6)
                {
                    Resume(r);
                }
            }
        }

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.frame = frameCount;
            r.due = wait == null ? 0 : time + wait.seconds;
        }

        static void DestroyNow(Object o)
        {
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = o as Component;
                if ((object)c != null && (object)c.go != null)
                {
                    c.go.components.Remove(c);
                }
                o.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            go.transform.Detach();
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            objects.Remove(go);
        }

        // Calls a message by name, public or not; the most derived declaration wins.
        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), message);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + message
                    + Environment.NewLine + e.InnerException.StackTrace);
            }
        }

        static MethodInfo FindMethod(Type type, string message)
        {
            string key = type.FullName + ":" + message;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(Component); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == message);
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.IsDead)
                {
                    Send(c, message, args);
                }
            }
        }

        // Input for the frames that follow: a press is seen as down in the next frame only.
        public static void Press(string name)
        {
            Input.down.Add(name);
            Input.held.Add(name);
        }

        public static void Release(string name)
        {
            Input.held.Remove(name);
            Input.up.Add(name);
        }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }

        // A click reaches the object only while its collider is enabled.
        public static void Click(GameObject go)
        {
            Collider c = go.collider;
            if (c != null && c.enabled && go.activeInHierarchy)
            {
                SendToObject(go, "OnMouseEnter");
                SendToObject(go, "OnMouseDown");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        /// <summary>
        /// Equal to deltaTime in this stub; Unity's value is smoothed over frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex(name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Engine.RequestLoad(index);
        }

        public static void LoadLevel(int index)
        {
            Engine.RequestLoad(index);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 × 1080 in this stub; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static bool lockCursor { get; set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, held in memory and cleared by Engine.Reset; Unity's PlayerPrefs also stores
        /// floats and strings and keeps them between sessions.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, where Program captures it, with errors prefixed "Error: ";
        /// Unity writes to its own console and log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing here; Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Also draws nothing here, where Unity draws a gizmo line.
        /// </summary>
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public enum KeyCode { A, D, P, S, W, Return, Escape }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        internal static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        /// <summary>
        /// Names are not checked: keys and buttons share one set and an unknown name gives false,
        /// while Unity throws ArgumentException for a button or key name it does not know.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(Name(key)); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButtonUp(string name) { return up.Contains(name); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }

        public static float GetAxis(string name)
        {
            float v;
            // The set value is returned at once, 0 for an unknown name, and GetAxisRaw gives the
            // same; Unity smooths keyboard axes in GetAxis and throws for an axis that is not set
            // up.
            return axes.TryGetValue(name, out v) ? v : 0;
        }

        public static float GetAxisRaw(string name) { return GetAxis(name); }
    }
}
