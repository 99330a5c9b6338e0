// Stand-in for the Unity engine: time, input, logging, saved preferences, the application,
// screenshots, the cursor, the screen, scene loading and immediate-mode GUI buttons.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The fixed length of every frame.</summary>
        public const float step = 0.02f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; deltaTime = step; time = frameCount * step; }
        internal static void Reset() { frameCount = 0; time = 0; deltaTime = 0; }
    }

    /// <summary>
    /// These keys are numbered from zero in this order, so casting a key to or from an int gives
    /// other numbers than Unity's codes; Space, for example, is 32 in Unity.
    /// </summary>
    public enum KeyCode
    {
        Escape, Space, Delete,
        A, D, E, F, G, L, Q, R, S, T, W,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F2, F3, F11,
        LeftShift, LeftControl, LeftAlt,
        Mouse0, Mouse1, Mouse2
    }

    /// <summary>Answers from a state that the host sets before each frame; Down and Up hold for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static float scroll;
        public static Vector3 mousePosition { get; private set; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key)) down.Add(key);
            else if (!pressed && held.Remove(key)) up.Add(key);
        }
        public static void SetMouse(float x, float y) => mousePosition = new Vector3(x, y, 0);
        public static void SetScroll(float d) => scroll = d;
        internal static void EndFrame() { down.Clear(); up.Clear(); scroll = 0; }
        internal static void Reset() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }

        /// <summary>Unity's one-word key names, as the scripts use them: "a", "l", "t", ...</summary>
        public static KeyCode Parse(string name)
        {
            // Names are matched only against these enum member names, ignoring case. Unity's
            // string names such as "left shift" or "up" therefore throw here, although Unity
            // accepts them.
            if (Enum.TryParse(name.Trim(), true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
        public static bool anyKey => held.Count > 0;
        /// <summary>
        /// Every axis except the scroll wheel reads 0 in this stub. Unity reports values for set-up
        /// axes such as "Horizontal", and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse ScrollWheel" ? scroll : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineLoop.Output(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => EngineLoop.Output("Warning: " + message);
        public static void LogError(object message) => EngineLoop.Output("Error: " + message);
    }

    /// <summary>Kept in PlayerPrefs.txt in the folder the game runs in, one "key type value" a line.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, (char type, string value)> values;

        static Dictionary<string, (char, string)> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, (char, string)>();
            if (System.IO.File.Exists(File))
                foreach (var line in System.IO.File.ReadAllLines(File))
                {
                    var p = line.Split('\t');
                    if (p.Length == 3) values[p[0]] = (p[1][0], p[2]);
                }
            return values;
        }

        internal static void Forget() => values = null;
        static T Get<T>(string key, T fallback, char type, Func<string, T> parse) =>
            Values().TryGetValue(key, out var v) && v.Item1 == type ? parse(v.Item2) : fallback;
        /// <summary>
        /// Every Set rewrites the file at once. Unity keeps changes in memory until Save is called
        /// or the application quits.
        /// </summary>
        static void Set(string key, char type, string value) { Values()[key] = (type, value); Save(); }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue, 'i', s => int.Parse(s, CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue, 'f', s => float.Parse(s, CultureInfo.InvariantCulture));
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));

        public static void Save()
        {
            if (values == null) return;
            System.IO.File.WriteAllLines(File, values.Select(kv => kv.Key + "\t" + kv.Value.type + "\t" + kv.Value.value));
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        /// <summary>A desktop player, not WebGL.</summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>Files that ship with the game, copied beside the build.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>Ends the player after this frame.</summary>
        public static void Quit() => EngineLoop.QuitRequested = true;
    }

    /// <summary>Nothing is rendered, so a screenshot is a blank white PNG of the screen's size.</summary>
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            int w = Screen.width, h = Screen.height;
            var raw = new byte[(w * 3 + 1) * h];
            for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (w * 3 + 1) == 0 ? 0 : 255);
            var zipped = new MemoryStream();
            using (var z = new ZLibStream(zipped, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            using var f = System.IO.File.Create(filename);
            f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new MemoryStream();
            ihdr.Write(BigEndian(w)); ihdr.Write(BigEndian(h)); ihdr.Write(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(f, "IHDR", ihdr.ToArray());
            Chunk(f, "IDAT", zipped.ToArray());
            Chunk(f, "IEND", new byte[0]);
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            s.Write(BigEndian(data.Length));
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc));
        }
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        public static bool visible = true;
        /// <summary>
        /// The empty body leaves the cursor unchanged. Unity replaces the cursor image with the
        /// texture.
        /// </summary>
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { }
        internal static void Reset() { visible = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720. Unity reports the size of the real window or display.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are not kept. In Unity, a coroutine that yields this object resumes after
        /// that much scaled time.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    /// <summary>Immediate-mode buttons: one answers true in the OnGUI of the frame the host clicks its label.</summary>
    public static class GUI
    {
        public static bool Button(Rect position, string text)
        {
            // The position is ignored and a button is matched only by its label. Once one button
            // answers true in a frame, every other button answers false, even one with the same
            // label.
            if (EngineLoop.guiClick != text || EngineLoop.guiClicked) return false;
            EngineLoop.guiClicked = true;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>Asked for now, done at the end of the frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => EngineLoop.QueueLoad(sceneName, mode);
        public static int sceneCount => EngineLoop.loadedScenes.Count;
    }
}
