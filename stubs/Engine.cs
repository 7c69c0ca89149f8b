// Stands in for the Unity player: it runs the frames (lifecycle, coroutines, time scale, input,
// tweens, destroys, scene loads) so that the game's own code really runs. The renderer is not
// rebuilt: Screen() prints what a frame shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine.Audio;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        // The builders of the scenes, by build index, that SceneManager.LoadScene uses.
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        // The clips played, in order.
        public static readonly List<string> sounds = new List<string>();
        public static bool quit;
        public static double time, realtime;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly List<LTDescr> tweens = new List<LTDescr>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string key;
        internal static int? loading;
        static int frame;
        static bool building;

        // A fresh start of the program: time runs, nothing has played yet, and scene 0 opens.
        public static void Launch()
        {
            Time.timeScale = 1;
            time = realtime = 0;
            quit = false;
            sounds.Clear();
            UI.Button.selected = null;
            AudioMixerSnapshot.current = null;
            Load(0);
        }

        static void Load(int index)
        {
            // Unity calls OnDisable and OnDestroy on the old scene's objects when it unloads them;
            // here they are dropped from the lists with no call.
            objects.Clear();
            coroutines.Clear();
            tweens.Clear();
            destroying.Clear();
            building = true;
            scenes[index]();
            building = false;
            foreach (var o in objects.ToList())
                if (o.activeInHierarchy) Awaken(o);
        }

        // Awake once and OnEnable on each activation, for the object and what it holds.
        internal static void Enable(GameObject go)
        {
            if (building) return;
            foreach (var o in objects.ToList())
                if (o.activeInHierarchy && Within(o, go)) Awaken(o);
        }

        static bool Within(GameObject o, GameObject go) =>
            o == go || o.transform.parent != null && Within(o.transform.parent.gameObject, go);

        static void Awaken(GameObject o)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (b.enabled) Call(b, "OnEnable");
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Call(MonoBehaviour b, string name)
        {
            var type = b.GetType();
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                          BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            m?.Invoke(b, null);
        }

        // Runs the iterator at once up to its first yield.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        static bool Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) return false;
            c.frame = frame;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
            return true;
        }

        // One frame: this frame's key or click, Start and Update, coroutines, tweens, then the
        // destroys and a scene load.
        public static void Frame(string key = null, Button click = null)
        {
            frame++;
            Engine.key = key;
            // Unity measures each frame's real duration. Here every frame lasts exactly
            // 1/targetFrameRate seconds, or 1/60 s while that is unset.
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            realtime += Time.unscaledDeltaTime;
            // A click selects the button, as the event system does, and invokes it.
            click?.Select();
            click?.onClick.Invoke();
            // Only Start and Update are called here; Unity would also run LateUpdate and
            // FixedUpdate.
            var live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.isActiveAndEnabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live) Call(b, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    c.stopped = true;
                else if (!c.stopped && c.frame != frame && time >= c.until - 1e-6 && !Step(c))
                    c.stopped = true;
            }
            coroutines.RemoveAll(c => c.stopped);
            foreach (var t in tweens.ToList())
                if (t.Tick()) tweens.Remove(t);
            foreach (var o in destroying)
            {
                // Unlike Unity, no OnDisable or OnDestroy runs, and a destroyed GameObject's
                // children are not destroyed. They only stop counting as active in the hierarchy
                // because their parent is marked destroyed.
                o.destroyed = true;
                if (o is Component c) c.gameObject.components.Remove(c);
                else objects.Remove((GameObject)o);
            }
            destroying.Clear();
            Engine.key = null;
            if (loading is int index)
            {
                loading = null;
                Load(index);
            }
        }

        static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        // Runs that many seconds of frames with no key, or until the program quits.
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !quit; t += FrameTime)
                Frame();
        }

        static float Alpha(GameObject o)
        {
            float a = o.GetComponent<CanvasGroup>()?.alpha ?? 1;
            return o.transform.parent == null ? a : a * Alpha(o.transform.parent.gameObject);
        }

        static IEnumerable<GameObject> Shown => objects.Where(o => o.activeInHierarchy && Alpha(o) > 0);

        // The shown button of that name, if any.
        public static Button Clickable(string name) =>
            Shown.Where(o => o.name == name).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);

        // What the frame shows, as a plain print.
        public static string Screen()
        {
            var s = new StringBuilder(FormattableString.Invariant($"--- {time:F2} s ---\n"));
            foreach (var o in Shown)
            {
                float a = Alpha(o);
                var text = o.GetComponent<TextMeshProUGUI>();
                if (o.GetComponent<CanvasGroup>() != null) s.Append($"panel {o.name}\n");
                if (o.GetComponent<Image>() is Image i && a * i.color.a > 0)
                    s.Append($"image {o.name}: {i.sprite?.name}\n");
                if (o.GetComponent<Button>() is Button b)
                    s.Append($"button {o.name} \"{text?.text}\"{(b == UI.Button.selected ? " (focused)" : "")}\n");
                else if (text != null && text.text != "" && a * text.faceColor.a > 0)
                    s.Append($"text {o.name} [{text.alignment}] {text.faceColor}: {text.text}\n");
                foreach (var e in o.components.OfType<Behaviour>().Where(e => e.enabled))
                    s.Append(e switch
                    {
                        Kino.AnalogGlitch g => F($"analog glitch: jitter {g.scanLineJitter:F3}, drift {g.colorDrift:F3}\n"),
                        Kino.DigitalGlitch g => F($"digital glitch: {g.intensity:F3}\n"),
                        GlitchEffect g => F($"glitch effect: {g.intensity:F3}, colour {g.colorIntensity:F3}\n"),
                        PostProcessingBehaviour p => Profile(p.profile),
                        AudioSource m when m.clip != null => $"{o.name}: {m.timeSamples} samples\n",
                        _ => ""
                    });
            }
            s.Append($"mixer: {AudioMixerSnapshot.current?.name ?? "default"}\n");
            return s.ToString();
        }

        static string F(FormattableString s) => FormattableString.Invariant(s);

        static string Profile(PostProcessingProfile p)
        {
            var s = new StringBuilder();
            var g = p.colorGrading.settings.basic;
            if (p.bloom.enabled) s.Append(F($"bloom: {p.bloom.settings.bloom.intensity:F3}\n"));
            if (p.colorGrading.enabled)
                s.Append(F($"colour grading: hue {g.hueShift:F2}, temperature {g.temperature:F2}, tint {g.tint:F2}\n"));
            if (p.grain.enabled) s.Append("grain\n");
            if (p.vignette.enabled) s.Append(F($"vignette: {p.vignette.settings.intensity:F3}\n"));
            return s.ToString();
        }
    }
}
