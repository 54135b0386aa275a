// Stand-in for the Unity engine (not Unity's code): the frame loop that the host drives, scenes,
// time, saved prefs, input, camera and the other static services that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: it registers scenes, makes assets and steps frames.</summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<GameObject> nursery;
        static string pendingScene;
        internal static string activeScene = "";

        /// <summary>While set, new GameObjects are assets (prefabs): they never run and no Find sees them.</summary>
        public static bool AssetMode;
        /// <summary>Where Debug.Log lines, sounds and script errors are written.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static bool QuitRequested;

        static Engine() { CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

        /// <summary>Empties the world: every object, scene, timer and input state goes.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) Kill(g);
            doomed.Clear();
            scenes.Clear();
            touching.Clear();
            pendingScene = null;
            activeScene = "";
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            // A script's FixedUpdate and LateUpdate are never called by this stub, unlike Unity,
            // which calls FixedUpdate on each physics step and LateUpdate after every Update.
            foreach (var mb in Behaviours())
                if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start", null); }
            // As in the engine, physics and its trigger messages come after Start and before Update.
            Triggers();
            foreach (var mb in Behaviours())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update", null);
            foreach (var c in Active().SelectMany(g => g.components).ToList()) c.Tick(Time.deltaTime);
            foreach (var mb in Behaviours())
            {
                foreach (var r in mb.routines.ToArray())
                    if (r.frame < Time.frameCount && (r.real ? Time.realNow : Time.now) >= r.at && mb.routines.Contains(r)) Advance(mb, r);
                foreach (var rep in mb.repeats.ToArray())
                    while (!mb.destroyed && mb.gameObject.activeInHierarchy && Time.now >= rep.next)
                    {
                        rep.next += rep.rate > 0 ? rep.rate : double.PositiveInfinity;
                        Call(mb, rep.method, null);
                    }
            }
            EndOfFrame();
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.live && g.activeInHierarchy);
        internal static IEnumerable<T> Find<T>() where T : class => Active().SelectMany(g => g.components.OfType<T>());
        static List<MonoBehaviour> Behaviours() => Find<MonoBehaviour>().ToList();

        internal static void Created(GameObject g)
        {
            if (AssetMode) return;
            objects.Add(g);
            if (nursery != null) nursery.Add(g); else g.live = true;
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.live && c.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
            if (mb.enabled) Call(mb, "OnEnable", null);
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static void ActiveChanged(GameObject g, bool wasActive)
        {
            if (!g.live || wasActive == g.activeInHierarchy) return;
            // Deactivation here only clears coroutines, and OnDisable is never sent; Unity also
            // calls OnDisable on each enabled script of the deactivated hierarchy.
            foreach (var mb in Tree(g).Where(o => o.activeInHierarchy || wasActive).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
                if (wasActive) mb.routines.Clear(); else Wake(mb);
        }

        static void GoLive(List<GameObject> born)
        {
            foreach (var g in born) g.live = true;
            foreach (var g in born)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
        }

        /// <summary>Calls a script's method by name, public or private; a missing method is skipped.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = mb.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || mb.destroyed) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Output("error: " + e.InnerException); return null; }
        }

        internal static Coroutine Run(MonoBehaviour mb, IEnumerator body)
        {
            var r = new Routine { body = body };
            mb.routines.Add(r);
            Advance(mb, r);
            return new Coroutine();
        }

        static void Advance(MonoBehaviour mb, Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Output("error: " + e); more = false; }
            if (!more) { mb.routines.Remove(r); return; }
            r.frame = Time.frameCount;
            r.real = r.body.Current is WaitForSecondsRealtime;
            // Any other yielded value, a Coroutine or nested IEnumerator included, simply resumes
            // on the next frame here; Unity waits for a yielded coroutine to finish.
            r.at = r.body.Current is WaitForSeconds w ? Time.now + w.seconds
                : r.body.Current is WaitForSecondsRealtime rw ? Time.realNow + rw.seconds : Time.now;
        }

        // Objects made by `make` go live together once it ends, so their Awake sees every field set.
        static void Build(Action make)
        {
            var outer = nursery;
            var born = nursery = new List<GameObject>();
            make();
            nursery = outer;
            GoLive(born);
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = null;
            Build(() =>
            {
                var map = new Dictionary<Object, Object>();
                copy = CloneTree(original, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            });
            return copy;
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(parent == null ? g.name + "(Clone)" : g.name) { tag = g.tag, active = g.active };
            map[g] = c;
            c.transform.SetParent(parent, false);
            foreach (var comp in g.components)
                map[comp] = comp is Transform ? c.transform : c.Attach((Component)Activator.CreateInstance(comp.GetType()));
            foreach (var child in g.transform.children) CloneTree(child.gameObject, c.transform, map);
            return c;
        }

        // Copies every field that is not [NonSerialized]; references into the original's own hierarchy
        // point at the clone's parts.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    var v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var b = (Array)a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b.GetValue(i) is Object e && map.TryGetValue(e, out var m)) b.SetValue(m, i);
                        v = b;
                    }
                    f.SetValue(to, v);
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) doomed.Add((obj, t > 0 ? Time.now + t : double.NegativeInfinity));
        }

        /// <summary>
        /// Destroying sends neither OnDisable nor OnDestroy in this stub, unlike Unity, which calls
        /// both on the destroyed scripts.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToArray()) Kill(child.gameObject);
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    (c as MonoBehaviour)?.routines.Clear();
                }
                g.transform.SetParent(null, false);
                objects.Remove(g);
            }
            else if (o is Component comp)
            {
                comp.gameObject.components.Remove(comp);
                (comp as MonoBehaviour)?.routines.Clear();
            }
            o.destroyed = true;
        }

        internal static void Load(string name)
        {
            if (scenes.ContainsKey(name)) pendingScene = name;
            else Output("error: scene '" + name + "' is not registered, so it cannot be loaded");
        }

        static void EndOfFrame()
        {
            Flush(Time.now);
            if (pendingScene == null) return;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(g);
            activeScene = pendingScene;
            pendingScene = null;
            Build(scenes[activeScene]);
            // What a loaded scene's Awake destroys is gone before the scene's first Start.
            Flush(double.NegativeInfinity);
        }

        static void Flush(double upTo)
        {
            foreach (var d in doomed.Where(d => d.at <= upTo).ToList())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
        }

        static void Triggers()
        {
            // Any two enabled overlapping colliders trigger here, with no OnTriggerStay; Unity
            // needs a trigger collider and a Rigidbody in the pair, and sends OnTriggerStay each
            // physics step.
            var colliders = Find<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = colliders[i].id < colliders[j].id ? (colliders[i], colliders[j]) : (colliders[j], colliders[i]);
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList()) Touch("OnTriggerEnter", a, b);
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2).ToList()) Touch("OnTriggerExit", a, b);
            touching = now;
        }

        static void Touch(string message, Collider a, Collider b)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }
    }

    public static class Time
    {
        internal static double now, realNow;
        internal static int frameCount;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }

        internal static void Advance(float seconds)
        {
            frameCount++;
            deltaTime = seconds * timeScale;
            now += deltaTime;
            realNow += seconds;
        }

        internal static void Reset()
        {
            now = realNow = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    /// <summary>Saved prefs, kept in a small text file (PLAYERPREFS_PATH, or one in the user's data folder).</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TowerDefence", "prefs.txt");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        /// <summary>
        /// Each set rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, string value)
        {
            var all = Load();
            all[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "\t" + p.Value));
        }

        static string Get(string key, string kind) => Load().TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;

        public static float GetFloat(string key, float defaultValue) => Get(key, "f:") is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static int GetInt(string key, int defaultValue) => Get(key, "i:") is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetInt(string key, int value) => Set(key, "i:" + value.ToString(CultureInfo.InvariantCulture));
        public static void DeleteAll() { if (File.Exists(FilePath)) File.Delete(FilePath); }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Output(message?.ToString());
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer whatever the host is; Unity reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 here; Unity gives the current window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
        public TouchPhase phase;
    }

    /// <summary>The host sets the mouse, wheel and touches for each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool touchSupported { get; set; }
        public static bool MouseButtonDown, MouseButtonHeld;
        public static float ScrollWheel;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only button 0 ever reports pressed in this stub; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && MouseButtonDown;
        public static bool GetMouseButton(int button) => button == 0 && MouseButtonHeld;
        /// <summary>
        /// Every other axis name reads 0 here; Unity throws for an axis that is not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? ScrollWheel : 0f;

        internal static void Reset()
        {
            (MouseButtonDown, MouseButtonHeld, ScrollWheel, touchSupported) = (false, false, 0f, false);
            touches = new Touch[0];
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => Engine.Find<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
