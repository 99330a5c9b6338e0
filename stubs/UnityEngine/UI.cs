// Stand-in for the Unity engine: UI graphics with canvas alpha that fades over time, buttons,
// sliders, input fields, pointer events and UnityEvents. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg) { foreach (var c in calls.ToArray()) c(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => Object.FindObjectOfType<EventSystem>();
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>The alpha a UI graphic is drawn with; CrossFadeAlpha moves it over time.</summary>
    public class CanvasRenderer : Component, ITick
    {
        float alpha = 1f, from, to, duration, elapsed;
        bool fading;
        public void SetAlpha(float a) { alpha = a; fading = false; }
        public float GetAlpha() => alpha;
        internal void Fade(float target, float seconds)
        {
            if (alpha == target) { fading = false; return; }
            if (seconds <= 0) { SetAlpha(target); return; }
            from = alpha; to = target; duration = seconds; elapsed = 0; fading = true;
        }
        void ITick.Tick(float dt)
        {
            if (!fading) return;
            elapsed += dt;
            float f = Math.Min(elapsed / duration, 1f);
            alpha = from + (to - from) * f;
            if (f >= 1f) fading = false;
        }
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// ignoreTimeScale is dropped in this stub; the fade advances by each tick's dt.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        /// <summary>
        /// A plain field in this stub, so setting it invokes no listener. In Unity, setting isOn to
        /// a new value invokes onValueChanged.
        /// </summary>
        public bool isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public float minValue, maxValue = 1f;
        public bool wholeNumbers;
        float current;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.RoundToInt(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        string content = string.Empty;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        /// <summary>The old name of onValueChanged.</summary>
        public OnChangeEvent onValueChange => onValueChanged;
        public string text
        {
            get => content;
            set { if (content == value) return; content = value ?? string.Empty; onValueChanged.Invoke(content); }
        }
    }
}
