// Stand-in for the Unity engine: animators that run registered clip data and its events, audio
// that plays for a clip's length, particles, materials, renderers, lights, meshes and curves.
// Nothing is drawn and nothing is heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>What Unity keeps in an animation asset: a state's length, whether it loops, the state it
    /// goes to when done, and its events (a time in seconds and the method to call).</summary>
    public class AnimationClipData
    {
        public float length = 1f;
        public bool loop = true;
        public string next;
        public (float time, string method)[] events = new (float, string)[0];
    }

    public class Animator : Behaviour, ITick
    {
        static readonly Dictionary<string, AnimationClipData> clips = new Dictionary<string, AnimationClipData>();
        public float speed = 1f;
        public string currentState { get; private set; }
        public float stateTime { get; private set; }

        public static void RegisterClip(string state, float length, bool loop, string next, params (float time, string method)[] events) =>
            clips[state] = new AnimationClipData { length = length, loop = loop, next = next, events = events };

        static AnimationClipData Clip(string state) => state != null && clips.TryGetValue(state, out var c) ? c : new AnimationClipData();

        /// <summary>Asking for the state it is already in changes nothing.</summary>
        public void Play(string state) { if (state != currentState) { currentState = state; stateTime = 0; } }
        public void PlayInFixedTime(string state) => Play(state);
        /// <summary>
        /// The transition duration is ignored in this stub and the state switches at once, whereas
        /// Unity blends between the states over that time.
        /// </summary>
        public void CrossFade(string state, float transitionDuration) => Play(state);
        public void CrossFadeInFixedTime(string state, float transitionDuration) => Play(state);

        void ITick.Tick(float dt)
        {
            if (!enabled || currentState == null || speed <= 0) return;
            var clip = Clip(currentState);
            string state = currentState;
            float from = stateTime, to = stateTime + dt * speed;
            stateTime = to;
            foreach (var e in clip.events.OrderBy(e => e.time))
                if (Passes(e.time, from, to, clip) && currentState == state) gameObject.SendMessage(e.method);
            if (currentState != state) return;
            if (stateTime >= clip.length)
            {
                if (clip.loop) stateTime %= Math.Max(clip.length, 1e-4f);
                else if (clip.next != null) { currentState = clip.next; stateTime = 0; }
                else stateTime = clip.length;
            }
        }

        static bool Passes(float t, float from, float to, AnimationClipData clip)
        {
            if (!clip.loop) return from < t && t <= to && t <= clip.length;
            for (float k = (float)Math.Floor(from / clip.length) * clip.length; k <= to; k += clip.length)
                if (from < k + t && k + t <= to) return true;
            return false;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays for the clip's length of game time.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float until, oneShotUntil;
        public bool isPlaying => Time.time < until || Time.time < oneShotUntil;
        public void Play() { if (clip) until = Time.time + clip.length; }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        /// <summary>
        /// The volume scale is ignored in this stub, whereas Unity plays the one-shot at that
        /// scaled volume.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c) oneShotUntil = Math.Max(oneShotUntil, Time.time + c.length); }
    }

    public class ParticleSystem : Component
    {
        public float startSpeed = 5f;
        public int maxParticles = 1000;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new shader carrying the name, whereas Unity returns null when
        /// no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(Shader shader) { name = shader?.name ?? string.Empty; }
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class SpriteRenderer : Renderer { }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        /// <summary>A copy each way, as in Unity.</summary>
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
        public int vertexCount => points.Length;
        /// <summary>
        /// This stub's body is empty, so no normals are computed, unlike Unity, which rebuilds them
        /// from the triangles.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Straight lines between the keys, held flat beyond the first and last.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    float f = (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * f;
                }
            return keys[keys.Length - 1].value;
        }
    }
}
