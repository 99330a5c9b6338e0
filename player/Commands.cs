// The player's commands: wait, press, hold, down, up, mouse, scroll, click, uidown, uiup, gui,
// type, set, show, pause and quit.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Turns text lines into input for the engine loop. Most commands change input state or call UI
    /// handlers directly, then run one frame with EngineLoop.Frame so that scripts see the change.
    /// Errors caused by bad arguments are printed, and the run continues.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Start's handlers read this field each time they print, so replacing it later still
        /// redirects the engine's output.
        /// </summary>
        public Action<string> Print = Console.WriteLine;

        /// <summary>Registers every scene and asset, then loads the first scene.</summary>
        public void Start(string scene)
        {
            // Wrapped in a lambda instead of assigned directly, so the current Print is looked up
            // on every call.
            EngineLoop.Output = s => Print(s);
            EngineLoop.SceneLoaded += (name, mode) => Print("Scene loaded: " + name + " (" + mode + ")");
            // Scene builders are registered and shared assets created before Begin is given a
            // scene name.
            Scenes.RegisterAll();
            EngineLoop.Begin(scene);
        }

        public void Execute(string line)
        {
            // Splits the line into at most two parts: the command word and everything after it.
            // For example, "type Name hello world" gives "type" and "Name hello world". Extra
            // spaces after the word stay in the second part, which is why rest is trimmed.
            string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without running a frame.
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            string rest = w.Length > 1 ? w[1].Trim() : string.Empty;
            try
            {
                switch (w[0])
                {
                    case "wait": EngineLoop.Run(Number(rest)); break;
                    // The key goes down, a frame runs, then it goes up and another frame runs, so
                    // each change is seen in its own frame.
                    case "press": Key(rest, true); EngineLoop.Frame(); Key(rest, false); EngineLoop.Frame(); break;
                    case "hold":
                        var h = rest.Split(' ');
                        // hold takes "key number". If the number is missing, h[1] throws
                        // IndexOutOfRangeException, which the catch below prints.
                        Key(h[0], true); EngineLoop.Run(Number(h[1])); Key(h[0], false); EngineLoop.Frame();
                        break;
                    case "down": Key(rest, true); EngineLoop.Frame(); break;
                    case "up": Key(rest, false); EngineLoop.Frame(); break;
                    case "mouse":
                        var m = rest.Split(' ');
                        // mouse runs no frame. The new position is first seen when a later command
                        // advances the loop.
                        Input.SetMouse(Number(m[0]), Number(m[1]));
                        break;
                    case "scroll": Input.SetScroll(Number(rest)); EngineLoop.Frame(); break;
                    // click sends down, up and click on the same object before one frame. uidown
                    // and uiup each send only their half and no click.
                    case "click": Pointer(rest, true, true, true); EngineLoop.Frame(); break;
                    case "uidown": Pointer(rest, true, false, false); EngineLoop.Frame(); break;
                    case "uiup": Pointer(rest, false, true, false); EngineLoop.Frame(); break;
                    case "gui": EngineLoop.SetGuiClick(rest); EngineLoop.Frame(); break;
                    case "type":
                        var t = rest.Split(' ', 2);
                        // The text after the object name is appended one character at a time. For
                        // example, "type Name ab" adds 'a' and then 'b'. With no text, only a
                        // frame runs.
                        var field = Find(t[0]).GetComponent<InputField>() ?? throw new ArgumentException(t[0] + " has no InputField");
                        foreach (char c in t.Length > 1 ? t[1] : string.Empty) field.text += c;
                        EngineLoop.Frame();
                        break;
                    case "set":
                        var s = rest.Split(' ');
                        var slider = Find(s[0]).GetComponent<Slider>() ?? throw new ArgumentException(s[0] + " has no Slider");
                        // Format is "set Name number". The parsed float is assigned straight to
                        // the slider's value.
                        slider.value = Number(s[1]);
                        EngineLoop.Frame();
                        break;
                    // show, pause and quit run no frame.
                    case "show": Show(Find(rest)); break;
                    // Any argument other than exactly "on" unpauses.
                    case "pause": EngineLoop.Pause(rest == "on"); break;
                    case "quit": EngineLoop.End(); break;
                    default: throw new ArgumentException("unknown command " + w[0]);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
            {
                Print("error: " + line.Trim() + ": " + e.Message);
            }
        }

        /// <summary>
        /// Invariant culture makes "0.5" parse the same under every system locale. Text that is not
        /// a number throws FormatException, which Execute prints.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>A KeyCode name (Space, F2, L, LeftShift) or mouse0..mouse2.</summary>
        static void Key(string name, bool pressed)
        {
            // Matching ignores case, so "space" and "Space" both work. Enum.TryParse also accepts
            // a numeric string.
            if (!Enum.TryParse(name.Trim(), true, out KeyCode k)) throw new ArgumentException("unknown key " + name);
            Input.SetKey(k, pressed);
        }

        /// <summary>
        /// A missing object becomes an ArgumentException, so Execute prints it instead of failing
        /// later on a null.
        /// </summary>
        static GameObject Find(string name) =>
            EngineLoop.FindAny(name) ?? throw new ArgumentException("no object named " + name);

        /// <summary>Pointer down, up and click on a UI object, as the event system sends them.</summary>
        static void Pointer(string name, bool down, bool up, bool click)
        {
            var g = Find(name);
            if (!g.activeInHierarchy) throw new ArgumentException(name + " is not active");
            // A single event data object for the current event system is passed to every handler
            // called here.
            var data = new PointerEventData(EventSystem.current);
            // Records whether at least one handler or control was reached, so a command that
            // reaches nothing becomes an error.
            bool any = false;
            if (down) foreach (var c in g.GetComponents<IPointerDownHandler>()) { c.OnPointerDown(data); any = true; }
            if (up) foreach (var c in g.GetComponents<IPointerUpHandler>()) { c.OnPointerUp(data); any = true; }
            // Without click (uidown, uiup), the method ends here. It fails only if no down or up
            // handler was found.
            if (!click) { if (!any) throw new ArgumentException(name + " takes no pointer events"); return; }
            var button = g.GetComponent<Button>();
            var toggle = g.GetComponent<Toggle>();
            // A Button is tried before a Toggle. A toggle is flipped and its onValueChanged is
            // invoked by hand with the new state. A control that is present but disabled or not
            // interactable is reported, not skipped. For example, a Button whose component is
            // disabled fails the isActiveAndEnabled test.
            if (button && button.isActiveAndEnabled && button.interactable) { button.onClick.Invoke(); any = true; }
            else if (toggle && toggle.isActiveAndEnabled && toggle.interactable) { toggle.isOn = !toggle.isOn; toggle.onValueChanged.Invoke(toggle.isOn); any = true; }
            else if (button || toggle) throw new ArgumentException(name + " is not interactable");
            // For click, an object with pointer handlers but no Button or Toggle still passes,
            // because any was already set above.
            if (!any) throw new ArgumentException(name + " is not clickable");
        }

        void Show(GameObject g)
        {
            // The first printed line describes the object itself; one indented line per component
            // follows.
            Print(g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", tag " + g.tag + ", layer " + g.layer);
            foreach (var c in g.GetComponents<Component>())
            {
                var type = c.GetType();
                // For types declared outside any namespace, public static fields are listed too.
                // Types in a namespace get only instance fields.
                var statics = type.Namespace == null ? BindingFlags.Static : BindingFlags.Default;
                // Constants are skipped, since a literal field has no value per object.
                var parts = type.GetFields(BindingFlags.Instance | statics | BindingFlags.Public).Where(f => !f.IsLiteral)
                    .Select(f => f.Name + "=" + Format(f.GetValue(c))).ToList();
                // A Transform's reflected members are replaced by a fixed list of its placement
                // values and its parent.
                if (c is Transform t)
                    parts = new[] { "position=" + t.position, "eulerAngles=" + t.eulerAngles, "localPosition=" + t.localPosition,
                        "localEulerAngles=" + t.localEulerAngles, "localScale=" + t.localScale, "parent=" + Format(t.parent) }.ToList();
                else
                    foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Indexers are skipped, as are properties declared on Object or Component,
                        // such as name, tag and transform.
                        if (p.GetIndexParameters().Length > 0 || p.DeclaringType == typeof(UnityEngine.Object) || p.DeclaringType == typeof(Component)) continue;
                        if (typeof(Component).IsAssignableFrom(p.PropertyType) || p.Name == "isActiveAndEnabled") continue;
                        // A getter that throws is left out silently, so one failing property does
                        // not hide the rest of the component.
                        try { parts.Add(p.Name + "=" + Format(p.GetValue(c))); } catch (Exception) { }
                    }
                Print("  " + type.Name + ": " + string.Join(", ", parts));
            }
        }

        static string Format(object v)
        {
            // Materials are checked before the general Object case, which would print only the
            // name.
            if (v is Material mat) return mat.name + " " + mat.color;
            // The test uses Unity's bool conversion on objects, so a destroyed object prints
            // "null" instead of its name.
            if (v is UnityEngine.Object o) return o ? o.name : "null";
            // Newlines are escaped so each component stays on one printed line.
            if (v is string s) return "\"" + s.Replace("\n", "\\n") + "\"";
            // Up to three decimals, with trailing zeros dropped: 1.23456 prints "1.235" and 2.5
            // prints "2.5".
            if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
            // Collections print at most their first 20 items, each formatted by this same method.
            // An array of 30 floats shows 20.
            if (v is IEnumerable e && !(v is string)) return "[" + string.Join(", ", e.Cast<object>().Take(20).Select(Format)) + "]";
            return v == null ? "null" : Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }
}
