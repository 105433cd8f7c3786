// Stand-in for the Unity engine (not the engine): the host's side of it. The host (the start, or a
// test) builds the scene, then runs frames: Start once, FixedUpdate, Update, coroutines, Invoke
// timers, audio time and the listener's mix, LateUpdate, then the objects destroyed in the frame go.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float at; }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int deferAwake;

        /// <summary>Empties the scene and resets time, input, the log and PlayerPrefs in memory.</summary>
        public static void Reset()
        {
            roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            deferAwake = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Input.Reset();
            Debug.history.Clear();
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Builds a scene as the engine loads one: every Awake runs after all of it exists.</summary>
        public static void Load(Action build)
        {
            deferAwake++;
            build();
            deferAwake--;
            foreach (Transform root in roots.ToArray()) Wake(root.gameObject);
        }

        /// <summary>Takes an object out of the scene, to serve as a prefab for Instantiate.</summary>
        public static GameObject Asset(GameObject go)
        {
            roots.Remove(go.transform);
            return go;
        }

        /// <summary>Every active object in the scene, depth first.</summary>
        internal static IEnumerable<GameObject> SceneObjects()
        {
            Stack<Transform> stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf) continue;
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Every active object that a name or a path of names such as "Shop/wifi" matches, in scene order.</summary>
        public static IEnumerable<GameObject> Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in SceneObjects())
            {
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                if (i < 0) yield return go;
            }
        }

        static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent != null) t = t.parent;
            return roots.Contains(t);
        }

        /// <summary>Calls Awake once on each script of an object that is now active in the scene.</summary>
        internal static void Wake(GameObject go)
        {
            if (deferAwake > 0 || !go.activeInHierarchy || !InScene(go)) return;
            Stack<Transform> stack = new Stack<Transform>();
            stack.Push(go.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                if (!t.gameObject.activeSelf) continue;
                foreach (Component c in t.gameObject.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
                }
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) return m;
            return null;
        }

        /// <summary>
        /// Calls a script's method by name, with the values as its first arguments where it takes
        /// them and defaults for the rest. An exception is logged, as the engine does. Returns
        /// false when the script has no such method.
        /// </summary>
        internal static bool Call(Component target, string name, params object[] values)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                args[i] = values != null && i < values.Length && values[i] != null ? values[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                foreach (Component c in go.components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.enabled && b.awoken && !b.destroyed) list.Add(b);
                }
            return list;
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Running())
                if (b.isActiveAndEnabled && !b.destroyed) Call(b, method, null);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Running())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
            Each("FixedUpdate");
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
                if (i.at <= Time.time)
                {
                    invokes.Remove(i);
                    if (i.target != null) Call(i.target, i.method, null);
                }
            foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource))) source.Advance(deltaTime);
            // The listener's scripts get the frame's mix, stereo interleaved.
            foreach (AudioListener listener in Object.FindObjectsOfType(typeof(AudioListener)))
            {
                float[] data = AudioListener.Output((int)Math.Round(deltaTime * AudioSettings.outputSampleRate));
                foreach (Component c in listener.gameObject.components.ToArray())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).isActiveAndEnabled) Call(c, "OnAudioFilterRead", data, 2);
            }
            Each("LateUpdate");
            DestroyNow();
            Input.NextFrame();
        }

        /// <summary>Runs frames at 60 a second for the given time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame(1f / 60f);
        }

        static void DestroyNow()
        {
            foreach (Object obj in destroyQueue.ToArray())
            {
                GameObject go = obj as GameObject;
                if (go != null)
                {
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    else roots.Remove(go.transform);
                    Gone(go);
                }
                else if (obj is Component && !obj.destroyed)
                {
                    ((Component)obj).gameObject.components.Remove((Component)obj);
                    Gone((Component)obj);
                }
            }
            destroyQueue.Clear();
        }

        static void Gone(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray()) Gone(c);
            go.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) Gone(child.gameObject);
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call(c, "OnDestroy", null);
            c.destroyed = true;
        }
    }
}
