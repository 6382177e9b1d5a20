// Stand-in for the Unity engine's player loop, driven by a host (the example or a test) one frame
// at a time: Engine.Step(seconds). It wakes, starts and updates the scripts the way Unity does,
// runs coroutines and Invoke, destroys at the frame's end, loads scenes, and holds Time, Input,
// PlayerPrefs, Resources, Debug, Application and Screen. No rendering, no physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int steppedFrame = -1;
        internal Func<bool> waiting;
    }

    /// <summary>The host's side of the engine: the frame loop and what the player would feed it.</summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(float at, Action act)> timers = new List<(float, Action)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static int deferWake;

        /// <summary>Exceptions the scripts threw; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Everything Debug.Log printed, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool Quiet;

        /// <summary>Forgets every object, setting and recorded call, for a fresh start.</summary>
        public static void Reset()
        {
            // What was alive is gone: singletons that scripts keep in statics now equal null.
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); routines.Clear(); invokes.Clear(); timers.Clear(); destroyQueue.Clear();
            Errors.Clear(); Log.Clear();
            pendingScene = null; deferWake = 0;
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.Calls.Clear();
            DG.Tweening.DOTween.KillAll();
        }

        /// <summary>Loads the first scene at once, as the player does at launch.</summary>
        public static void Start(string firstScene)
        {
            pendingScene = firstScene;
            LoadPending();
        }

        /// <summary>Makes an object outside the scene: it never wakes and is never found, and Instantiate clones it in.</summary>
        public static GameObject Prefab(string name)
        {
            deferWake++;
            var go = new GameObject(name);
            deferWake--;
            MarkPrefab(go);
            return go;
        }

        /// <summary>Builds objects without waking them; they wake together when the action ends.</summary>
        internal static void Build(Action build)
        {
            deferWake++;
            try { build(); } finally { deferWake--; }
            if (deferWake == 0) WakeAll();
        }

        /// <summary>One frame of the given length in unscaled seconds.</summary>
        public static void Step(float seconds = 1f / 60)
        {
            Time.BeginFrame(seconds);
            RunStarts();
            // Fixed steps of scaled time; inside them deltaTime is the step.
            while (Time.fixedTimeValue + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTimeValue += Time.fixedDeltaTime;
                Time.inFixed = true;
                foreach (var m in Running()) Send(m, "FixedUpdate");
                Rigidbody.StepAll();
                Time.inFixed = false;
            }
            RunStarts();
            foreach (var m in Running()) Send(m, "Update");
            // Tweens update with the scripts, so those a coroutine starts begin on the next frame.
            DG.Tweening.DOTween.Tick();
            RunTimers();
            RunRoutines();
            AI.NavMeshAgent.StepAll();
            foreach (var m in Running()) Send(m, "LateUpdate");
            EndFrame();
        }

        /// <summary>Steps frames of the given length until the seconds have passed.</summary>
        public static void Run(float seconds, float frame = 1f / 60)
        {
            for (float t = 0; t < seconds - 1e-6f; t += frame) Step(frame);
        }

        // Host input: a press or release shows for the next frame, as Unity's Down and Up do.
        public static void Press(Vector3 position, int button = 0) { Input.mousePosition = position; Input.down.Add(button); Input.held.Add(button); }
        public static void Press(int button = 0) => Press(Input.mousePosition, button);
        public static void Release(int button = 0) { Input.up.Add(button); Input.held.Remove(button); }
        public static void SetAxis(string axis, float value) => Input.axes[axis] = value;
        public static void SetKey(KeyCode key, bool held) { if (held) Input.keys.Add(key); else Input.keys.Remove(key); }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.started).ToList();

        static void RunStarts()
        {
            foreach (var m in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (m.started || !m.awoken || m.destroyed || !m.enabled || !m.gameObject.activeInHierarchy) continue;
                m.started = true;
                Call(m, "Start", null);
            }
        }

        static void Send(MonoBehaviour m, string method)
        {
            if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) Call(m, method, null);
        }

        internal static MethodInfo Method(Type type, string name, bool withArg)
        {
            int arity = withArg ? 1 : 0;
            if (methods.TryGetValue((type, name, arity), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(mi => mi.Name == name).ToList();
                found = all.FirstOrDefault(mi => mi.GetParameters().Length == arity) ?? all.FirstOrDefault(mi => mi.GetParameters().Length <= 1);
            }
            return methods[(type, name, arity)] = found;
        }

        /// <summary>Calls a script method by name, as Unity calls its messages; false when there is none.</summary>
        internal static bool Call(MonoBehaviour m, string name, object arg)
        {
            var mi = Method(m.GetType(), name, arg != null);
            if (mi == null) return false;
            try
            {
                object result = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e) StartRoutine(m, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }

        internal static void Report(Exception ex)
        {
            Errors.Add(ex);
            if (!Quiet) Console.Error.WriteLine(ex);
        }

        // ---- objects: creation, waking, activation, destruction ----
        internal static void Register(GameObject go) => objects.Add(go);

        internal static void MarkPrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            foreach (Transform c in go.transform) MarkPrefab(c.gameObject);
        }

        internal static void Added(Component c)
        {
            if (c.go.isPrefab || deferWake > 0 || !c.go.activeInHierarchy) return;
            Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken || m.destroyed) return;
            m.awoken = true;
            Call(m, "Awake", null);
            if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable", null);
        }

        static void WakeAll()
        {
            foreach (var g in objects.ToList())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var c in g.components.ToList()) Wake(c);
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isPrefab || deferWake > 0) return;
            foreach (var g in Tree(go))
            {
                if (g.activeInHierarchy != nowActive) continue;
                foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive)
                    {
                        if (!m.awoken) Wake(m);
                        else if (m.enabled) Call(m, "OnEnable", null);
                    }
                    else if (m.awoken)
                    {
                        if (m.enabled) Call(m, "OnDisable", null);
                        StopRoutines(m);
                    }
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour m, bool value)
        {
            if (!m.awoken || deferWake > 0) return;
            // Sent whether or not the object is active in the hierarchy; Unity sends OnEnable and
            // OnDisable only to scripts on active objects.
            Call(m, value ? "OnEnable" : "OnDisable", null);
        }

        internal static void QueueDestroy(Object obj) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform c in go.transform) DestroyNow(c.gameObject);
                foreach (var c in go.components.Where(c => !(c is Transform)).ToList()) DestroyNow(c);
                go.destroyed = go.transform.destroyed = true;
                go.transform.parentT?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnDisable", null);
                    Call(m, "OnDestroy", null);
                    StopRoutines(m);
                    invokes.RemoveAll(i => i.owner == (object)m);
                }
                c.destroyed = true;
                if (!(c is Transform)) c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void EndFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            Input.EndFrame();
            if (pendingScene != null) LoadPending();
        }

        internal static void LoadScene(string name) => pendingScene = name;

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) DestroyNow(g);
            SceneManager.active = new Scene(name);
            // Objects the handler makes wake when it returns, before any Start. In Unity, a
            // scene's Awake and OnEnable have already run by the time sceneLoaded is raised.
            Build(() => SceneManager.RaiseLoaded());
        }

        // ---- cloning ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent, bool worldStays)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            deferWake++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldStays && !position.HasValue);
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            }
            finally { deferWake--; }
            if (deferWake == 0 && copy.activeInHierarchy)
                foreach (var g in Tree(copy)) if (g.activeInHierarchy) foreach (var c in g.components.ToList()) Wake(c);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.activeSelfFlag = src.activeSelfFlag;
            map[src] = dst;
            foreach (var c in src.components)
            {
                var d = c is Transform && c.GetType() == typeof(Transform) ? dst.transform
                    : c is Transform ? dst.AddComponent(c.GetType()) : AddBare(dst, c.GetType());
                map[c] = d;
            }
            foreach (Transform child in src.transform)
                CopyTree(child.gameObject, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        static Component AddBare(GameObject go, Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = go;
            go.components.Add(c);
            return c;
        }

        static readonly HashSet<string> bookkeeping = new HashSet<string> { "go", "parentT", "children", "awoken", "started", "destroyed", "id", "objectName" };

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool stubAssembly(Type t) => t.Assembly == typeof(Engine).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Copies the public fields of scripts and every field of this engine's own
                    // types; Unity's Instantiate also copies private fields marked SerializeField,
                    // which are skipped here.
                    if (bookkeeping.Contains(f.Name) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!stubAssembly(t) && !f.IsPublic) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Other values are shared, not copied: a clone refers to the same instance of a plain
            // class, where Unity's serialization gives it its own copy of a serializable one.
            return value;
        }

        // ---- coroutines, Invoke and timers ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            // Starting on an inactive object gives a finished coroutine and runs nothing; Unity
            // also refuses, but logs an error.
            if (!owner.gameObject.activeInHierarchy) { c.done = true; return c; }
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            c.waiting = null;
            while (c.stack.Count > 0)
            {
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); more = false; c.stack.Clear(); break; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waiting = WaitFor(y);
                return;
            }
            c.done = true;
            routines.Remove(c);
        }

        static Func<bool> WaitFor(object y)
        {
            int frame = Time.frameCount;
            switch (y)
            {
                case WaitForSeconds w: { float at = Time.time + w.seconds; return () => Time.time >= at - 1e-5f; }
                case WaitForSecondsRealtime w: { float at = Time.realtimeSinceStartup + w.seconds; return () => Time.realtimeSinceStartup >= at - 1e-5f; }
                case Coroutine other: return () => other.done;
                default: return () => Time.frameCount > frame;
            }
        }

        static void RunRoutines()
        {
            foreach (var c in routines.ToList())
            {
                if (c.done || c.steppedFrame == Time.frameCount) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; routines.Remove(c); continue; }
                if (c.waiting == null || c.waiting()) Advance(c);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner, string name = null)
        {
            foreach (var c in routines.Where(r => r.owner == (object)owner && (name == null || r.name == name)).ToList()) { c.done = true; routines.Remove(c); }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));
        internal static void Later(float at, Action act) => timers.Add((at, act));

        static void RunTimers()
        {
            foreach (var i in invokes.OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.at - 1e-5f) continue;
                invokes.Remove(i);
                // A method the script lacks is skipped silently; Unity logs an error for an Invoke
                // it cannot call.
                Call(i.owner, i.method, null);
            }
            foreach (var t in timers.Where(t => Time.time >= t.at - 1e-5f).ToList()) { timers.Remove(t); t.act(); }
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime => inFixed ? fixedDeltaTime : scaledDelta;
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        internal static float fixedTimeValue, scaledDelta;
        internal static bool inFixed;

        internal static void Reset()
        {
            time = realtimeSinceStartup = fixedTimeValue = scaledDelta = 0;
            fixedDeltaTime = 0.02f; timeScale = 1; frameCount = 0; inFixed = false;
        }
        internal static void BeginFrame(float seconds)
        {
            frameCount++;
            realtimeSinceStartup += seconds;
            scaledDelta = seconds * timeScale;
            // The frame's time has no cap: a long Step passes whole into deltaTime and the fixed
            // steps, while Unity limits it to Time.maximumDeltaTime.
            time += scaledDelta;
        }
    }

    /// <summary>
    /// Mouse0 counts as held only when the host sets it with SetKey, because Press does not affect
    /// GetKey here; Unity's GetKey(KeyCode.Mouse0) reports the left mouse button.
    /// </summary>
    public enum KeyCode { None, Space, Escape, Return, Q, E, W, A, S, D, LeftShift, RightShift, LeftControl, RightControl, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<int> down = new HashSet<int>(), held = new HashSet<int>(), up = new HashSet<int>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetMouseButtonUp(int button) => up.Contains(button);
        /// <summary>
        /// Returns the host's value at once, unsmoothed, and 0 for an unknown axis; Unity smooths
        /// keyboard axes and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { EndFrame(); held.Clear(); keys.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only; Unity's PlayerPrefs persist to disk between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Loads from the Resources folder that ships beside the game's assembly.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only a TextAsset loads, and only from a .txt file; anything else gives null, where
            // Unity loads any asset type from the built Resources.
            if (typeof(T) == typeof(TextAsset) && File.Exists(file)) return (T)(Object)new TextAsset(File.ReadAllText(file));
            return null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log.Add(message?.ToString());
            if (!Engine.Quiet) Console.WriteLine(message);
        }
        /// <summary>
        /// Goes the same way as Log; Unity records it as an error.
        /// </summary>
        public static void LogError(object message) => Log(message);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size that the host may change; Unity's Screen values come from the
        /// display and cannot be assigned.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        internal static Scene active = new Scene("");
        /// <summary>Raised when a scene has loaded; the host builds the scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        /// <summary>
        /// The index becomes the scene's name; Unity loads the scene at that build index, and that
        /// scene keeps its own name.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex.ToString());
        /// <summary>
        /// The mode is always Single; Unity passes the mode the scene was loaded with.
        /// </summary>
        internal static void RaiseLoaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        internal static void Reset() { sceneLoaded = null; active = new Scene(""); }
    }
}
