// Stands in for the Unity engine's core types (UnityEngine), with only the members that the game
// calls. The engine is not rebuilt: Engine.cs runs the frames, so that the game's own code runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity overloads == so that a destroyed object compares equal to null; this class does not,
    /// so a destroyed reference stays non-null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        // Carried out at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Only activation notifies the engine; deactivating calls no OnDisable, which Unity
            // would call.
            if (!was && activeInHierarchy) Engine.Enable(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it runs no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.stopped = true;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool stopped;
        internal int frame;
        internal double until;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        // Global: a scene load leaves it as it is.
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// Unity also reports mouse buttons here. In this stub a click frame carries no key, so
        /// this is false on that frame.
        /// </summary>
        public static bool anyKeyDown => Engine.key != null;
        public static bool GetButtonDown(string buttonName) => Engine.key == buttonName;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);

        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit() => Engine.quit = true;
    }

    // Kept in a small file beside the program, so that values last between launches.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each SetInt writes the file at once, whereas Unity writes its prefs on quit or on
            // PlayerPrefs.Save.
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    // Named placeholders: the game's art and sounds are missing.
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class AudioSource : Behaviour
    {
        // A placeholder clip lasts two minutes at 44.1 kHz; a source with a clip plays it in a loop
        // from the scene's start, in real time, as sound goes on while the game is paused.
        const int frequency = 44100, length = 120 * frequency;
        public AudioClip clip;
        double start = Engine.realtime;

        public int timeSamples
        {
            get => clip == null ? 0 : (int)((Engine.realtime - start) * frequency % length);
            set => start = Engine.realtime - (double)value / frequency;
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null) return;
            Engine.sounds.Add(clip.name);
            Console.WriteLine("sound: " + clip.name);
        }
    }
}
