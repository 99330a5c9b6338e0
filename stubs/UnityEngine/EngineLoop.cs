// Stand-in for the Unity engine: the frame loop, the messages it sends to scripts, scenes built by
// registered builders, cloning and destroying. The host (the player, or a test) drives it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal interface ITick { void Tick(float dt); }

    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Queue<(string name, SceneManagement.LoadSceneMode mode)> loads = new Queue<(string, SceneManagement.LoadSceneMode)>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<string> loadedScenes = new List<string>();
        static int building;

        /// <summary>Where Debug lines go; standard output unless a host says otherwise.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Told of each scene load, with its name and mode.</summary>
        public static event Action<string, SceneManagement.LoadSceneMode> SceneLoaded;
        public static bool QuitRequested { get; internal set; }
        public static bool Ended { get; private set; }
        internal static string guiClick;
        internal static bool guiClicked;

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Forgets every object, scene, input and the clock, for a new run in the same process.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); loads.Clear(); pendingAwake.Clear(); toDestroy.Clear(); loadedScenes.Clear();
            building = 0; QuitRequested = Ended = false; guiClick = null; SceneLoaded = null;
            Time.Reset(); Input.Reset(); Physics.Reset(); PlayerPrefs.Forget(); Cursor.Reset();
        }

        /// <summary>Loads the first scene and everything its scripts load while they wake.</summary>
        public static void Begin(string scene)
        {
            SceneManagement.SceneManager.LoadScene(scene);
            ProcessLoads();
        }

        internal static void QueueLoad(string name, SceneManagement.LoadSceneMode mode) => loads.Enqueue((name, mode));
        internal static IEnumerable<GameObject> Objects() => objects.ToArray();

        public static GameObject FindAny(string name) =>
            objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? objects.FirstOrDefault(g => g.name == name);

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.step);
            for (int i = 0; i < frames && !Ended; i++) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate, physics, Update, animation and UI time, OnGUI, then
        /// the destroys and scene loads asked for in the frame.</summary>
        public static void Frame()
        {
            if (Ended) return;
            Time.Advance();
            foreach (var m in Behaviours())
                if (m.awoken && m.enabled && !m.started) { m.started = true; Call(m, "Start", null); }
            // FixedUpdate is sent exactly once a frame with the frame's delta, whereas Unity sends
            // it zero or more times a frame on its own fixed timestep.
            Send("FixedUpdate");
            Physics.Step(Time.deltaTime);
            Send("Update");
            foreach (var g in Objects())
                if (g.activeInHierarchy)
                    foreach (var t in g.components.OfType<ITick>().ToArray()) t.Tick(Time.deltaTime);
            guiClicked = false;
            // OnGUI is sent once a frame here, while Unity may call it several times a frame, once
            // per GUI event such as layout and repaint.
            Send("OnGUI");
            if (guiClick != null && !guiClicked) Debug.LogError("No GUI button labelled " + guiClick);
            guiClick = null;
            Input.EndFrame();
            ProcessDestroys();
            ProcessLoads();
            if (QuitRequested) End();
        }

        /// <summary>Closes the game as a quit does: OnDisable to every script.
        /// A game always shows its first frame before it can close.</summary>
        public static void End()
        {
            if (!Ended && Time.frameCount == 0) Frame();
            if (Ended) return;
            // Quitting sends only OnDisable; Unity also sends OnApplicationQuit first and
            // OnDestroy afterwards.
            foreach (var m in Behaviours()) if (m.awoken && m.enabled) Call(m, "OnDisable", null);
            PlayerPrefs.Save();
            Ended = true;
        }

        public static void Pause(bool paused)
        {
            foreach (var m in Behaviours()) if (m.awoken) Call(m, "OnApplicationPause", paused);
        }

        public static void SetGuiClick(string label) => guiClick = label;

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToArray();

        static void Send(string message)
        {
            foreach (var m in Behaviours())
                if (m.started && m.enabled && m.gameObject.activeInHierarchy && !m.destroyed) Call(m, message, null);
        }

        /// <summary>Calls a script's message by name (private ones too), as Unity does; an exception is
        /// logged and the frame goes on.</summary>
        internal static bool Call(MonoBehaviour m, string name, object arg)
        {
            var key = (m.GetType(), name);
            if (!methods.TryGetValue(key, out var mi))
            {
                for (Type t = m.GetType(); t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = mi;
            }
            if (mi == null) return false;
            try
            {
                mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                var inner = e.InnerException;
                var frame = inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " (" + m.GetType().Name + "." + name + ") " + frame);
            }
            return true;
        }

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            if (building > 0) { pendingAwake.Add(m); return; }
            if (m.gameObject.activeInHierarchy) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed) return;
            m.awoken = true;
            Call(m, "Awake", null);
            if (m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable", null);
        }

        static void WakePending()
        {
            while (building == 0 && pendingAwake.Count > 0)
            {
                var m = pendingAwake[0];
                pendingAwake.RemoveAt(0);
                if (m.gameObject.activeInHierarchy) Wake(m);
            }
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        internal static void ActiveChanged(GameObject g, bool was)
        {
            if (building > 0 || g.activeInHierarchy == was) return;
            foreach (var o in Tree(g))
                foreach (var m in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (was && m.awoken && m.enabled) Call(m, "OnDisable", null);
                    else if (!was && o.activeInHierarchy)
                    {
                        if (!m.awoken) Wake(m);
                        else if (m.enabled) Call(m, "OnEnable", null);
                    }
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !m.awoken || !m.gameObject.activeInHierarchy) return;
            Call(m, m.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void Destroy(Object o)
        {
            if (o is Component c && !(o is Transform))
            {
                // A component is removed and disabled at once here, whereas Unity defers
                // destroying it until after the current Update loop.
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m && m.awoken && m.enabled) Call(m, "OnDisable", null);
                c.destroyed = true;
            }
            else if (o is GameObject || o is Transform) toDestroy.Add(o is Transform t ? t.gameObject : o);
        }

        static void ProcessDestroys()
        {
            var list = toDestroy.ToArray();
            toDestroy.Clear();
            foreach (GameObject g in list) Kill(g);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var o in Tree(g).ToArray())
                foreach (var m in o.components.OfType<MonoBehaviour>().ToArray())
                    if (m.awoken && m.enabled && o.activeInHierarchy) Call(m, "OnDisable", null);
            foreach (var o in Tree(g).ToArray())
            {
                // Objects are marked destroyed without any OnDestroy message, which Unity sends to
                // each script it destroys.
                o.destroyed = true;
                foreach (var c in o.components) c.destroyed = true;
                objects.Remove(o);
            }
            g.transform.parentTransform?.children.Remove(g.transform);
        }

        static void ProcessLoads()
        {
            while (loads.Count > 0)
            {
                var (name, mode) = loads.Dequeue();
                if (!builders.TryGetValue(name, out var build))
                {
                    Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                    continue;
                }
                if (mode == SceneManagement.LoadSceneMode.Single)
                {
                    foreach (var g in objects.Where(o => o.transform.parent == null && !o.kept && !o.asset).ToArray()) Kill(g);
                    loadedScenes.Clear();
                }
                loadedScenes.Add(name);
                building++;
                try { build(); }
                finally { building--; }
                WakePending();
                SceneLoaded?.Invoke(name, mode);
            }
        }

        /// <summary>Takes an object out of the scene and keeps it as an asset to clone (a prefab).</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var o in Tree(g)) { o.asset = true; objects.Remove(o); }
            pendingAwake.RemoveAll(m => m.gameObject.asset);
            return g;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try { copy = CloneTree(source, null, map); }
            finally { building--; }
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            WakePending();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            g.tag = source.tag; g.layer = source.layer;
            if (!source.activeSelf) g.SetActive(false);
            map[source] = g; map[source.transform] = g.transform;
            var t = g.transform;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.Copy();
                k.gameObject = g;
                if (k is Behaviour b) { b.awoken = b.started = false; }
                g.components.Add(k);
                map[c] = k;
                Added(k);
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, t, map);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out var n))
                        f.SetValue(c, n);
        }
    }

    public partial class Object
    {
        /// <summary>
        /// MemberwiseClone copies every field and leaves arrays and lists shared with the original.
        /// Unity's Instantiate copies serialized fields only and gives the clone its own arrays.
        /// </summary>
        internal Object Copy() => (Object)MemberwiseClone();
    }
}
