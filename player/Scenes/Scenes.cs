// The scene files that Unity would load: each builder makes a scene's objects, named, tagged and
// wired as its scripts expect. Builders carry [Scene("name")]; assets the scenes share (clip data,
// conversations) are registered by methods that carry [Assets].
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Allowed on methods only. RegisterAll uses the name as the scene's key.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SceneAttribute : Attribute
    {
        public string name;
        public SceneAttribute(string name) { this.name = name; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class AssetsAttribute : Attribute { }

    public static partial class Scenes
    {
        public static void RegisterAll()
        {
            // Scans every type in the assembly, not only Scenes, for static methods of any access.
            foreach (var m in typeof(Scenes).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                // Assets methods run at once, during the scan. Scene builders are only registered
                // here, not run.
                if (m.GetCustomAttribute<AssetsAttribute>() != null) m.Invoke(null, null);
                var scene = m.GetCustomAttribute<SceneAttribute>();
                // CreateDelegate to Action throws ArgumentException unless the method is static,
                // takes no parameters and returns void. A method with both attributes runs once
                // and is also registered.
                if (scene != null) EngineLoop.RegisterScene(scene.name, (Action)m.CreateDelegate(typeof(Action)));
            }
        }

        // Helpers the builders share.

        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var g = new GameObject(name);
            // With false, the new object keeps its local values instead of being adjusted to stay
            // in place in the world.
            if (parent != null) g.transform.SetParent(parent, false);
            // Set as a local position, so with a parent x, y and z are relative to it; without one
            // they are world coordinates.
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component =>
            Obj(name, parent, x, y, z).AddComponent<T>();

        public static Text UIText(string name, string text = "")
        {
            // Created with a RectTransform, so the Text does not sit on a plain Transform.
            var t = new GameObject(name, typeof(RectTransform)).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Image UIImage(string name) => new GameObject(name, typeof(RectTransform)).AddComponent<Image>();

        /// <summary>
        /// Names get the suffixes 0 to count-1; UITexts("MouseButton", 3) gives MouseButton0,
        /// MouseButton1 and MouseButton2.
        /// </summary>
        public static Text[] UITexts(string name, int count) => Enumerable.Range(0, count).Select(i => UIText(name + i)).ToArray();
        public static Image[] UIImages(string name, int count) => Enumerable.Range(0, count).Select(i => UIImage(name + i)).ToArray();

        public static Button UIButton(string name, UnityAction onClick = null)
        {
            var b = new GameObject(name, typeof(RectTransform)).AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        /// <summary>A UI button with its script on it, the click wired to the script's handler.</summary>
        public static T UIButton<T>(string name, Func<T, UnityAction> handler) where T : Component
        {
            var button = UIButton(name);
            var script = button.gameObject.AddComponent<T>();
            // handler is called once with the new script to get the delegate. For example, b =>
            // b.OnClick binds OnClick on that same instance.
            button.onClick.AddListener(handler(script));
            return script;
        }

        /// <summary>A toggle, on, with its script on it, each change wired to the script's handler.</summary>
        public static T UIToggle<T>(string name, Func<T, UnityAction> handler) where T : Component
        {
            var toggle = new GameObject(name, typeof(RectTransform)).AddComponent<Toggle>();
            // Set before the script and listener are added, so this first change runs no handler.
            toggle.isOn = true;
            var script = toggle.gameObject.AddComponent<T>();
            var call = handler(script);
            // The new bool state is dropped; the script's handler takes no arguments.
            toggle.onValueChanged.AddListener(on => call());
            return script;
        }

        /// <summary>A blank clip of that length.</summary>
        public static AudioClip Clip(string name, float seconds = 1f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        public static AudioClip[] Clips(string name, int count, float seconds = 1f) =>
            Enumerable.Range(0, count).Select(i => Clip(name + i, seconds)).ToArray();

        public static Material Mat(string name) => new Material(Shader.Find("Standard")) { name = name };

        public static BoxCollider Box(GameObject g, float sx, float sy, float sz, float cy = 0)
        {
            var b = g.AddComponent<BoxCollider>();
            b.size = new Vector3(sx, sy, sz);
            // Only the center's height can be moved. With cy equal to half of sy, the box's bottom
            // sits on the origin, as in Box(master, 0.6, 1.8, 0.6, 0.9).
            b.center = new Vector3(0, cy, 0);
            return b;
        }

        /// <summary>A camera tagged MainCamera, the one Camera.main finds.</summary>
        public static GameObject MainCamera(Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var cam = Obj("Main Camera", parent, x, y, z);
            cam.tag = "MainCamera";
            cam.AddComponent<UnityEngine.Camera>();
            return cam;
        }

        /// <summary>
        /// Evenly spaced along x and centered on 0: count 3 with spread 2 gives -2, 0 and 2, and
        /// count 4 with spread 1 gives -1.5, -0.5, 0.5 and 1.5.
        /// </summary>
        public static Transform[] Places(string name, int count, float spread)
        {
            var parent = Obj(name).transform;
            return Enumerable.Range(0, count).Select(i =>
                Obj(name + i, parent, (i - (count - 1) * 0.5f) * spread, 0, 0).transform).ToArray();
        }
    }
}
