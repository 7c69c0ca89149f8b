/*
 * Builds scene 0 in code. Start registers Build as the builder for index 0 and calls
 * Engine.Launch, which clears the engine's lists and runs Build, so each restart or LoadScene(0)
 * makes a fresh set of objects and overwrites the static manan and title fields. Build creates the
 * mananager first, then the camera effects, the backgrounds with their blink components, the think
 * and say boxes, the title front, and the pause, options and ending panels. Each button's click is
 * wired to a method on manan, title or the think box. Small helpers make child objects, images,
 * text, hidden panels and buttons, and use reflection to fill Sprite, AudioClip and
 * AudioMixerSnapshot fields with placeholders named after the fields.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the Unity scene holds it: scene 0 of the build.
/// </summary>
public static class Scene
{
    public static mananager manan;
    public static title title;

    /// <summary>
    /// Starts the program: scene 0 is registered and opens.
    /// </summary>
    public static void Start()
    {
        // This must be set before Launch, which loads index 0 at once; each later
        // SceneManager.LoadScene(0) also runs Build through this entry.
        Engine.scenes[0] = Build;
        Engine.Launch();
    }

    static void Build()
    {
        manan = new GameObject("mananager").AddComponent<mananager>();
        // GetFields with no flags returns only public fields, so only public AudioClip and
        // AudioMixerSnapshot fields of mananager get a placeholder, and each placeholder is named
        // after its field.
        Named<AudioClip>(manan);
        Named<AudioMixerSnapshot>(manan);

        // The camera's effects; the title's glitch loop drives analog and digital.
        var camera = new GameObject("camera");
        manan.postProfile = camera.AddComponent<PostProcessingBehaviour>().profile = new PostProcessingProfile();
        manan.glitchEffect = camera.AddComponent<GlitchEffect>();
        // Screen prints only enabled behaviours, so this effect stays out of the print until the
        // game turns it on; the two Kino effects start enabled.
        manan.glitchEffect.enabled = false;
        manan.analog = camera.AddComponent<Kino.AnalogGlitch>();
        manan.digital = camera.AddComponent<Kino.DigitalGlitch>();
        manan.sfx = new GameObject("sfx").AddComponent<AudioSource>();
        manan.music = new GameObject("music").AddComponent<AudioSource>();
        // Only music gets a clip, so only its sample count shows in the print, counted from this
        // build; sfx has no clip.
        manan.music.clip = new AudioClip { name = "music" };

        // The backgrounds; sprites are named as the blinks match them.
        manan.City = Image("City");
        manan.Person = Image("Person", active: false);
        manan.blinkk = Sprites<blink>(manan.Person);
        manan.blinkk.Person = manan.Person;
        manan.blinkk.Go0.name = "Go";
        manan.blinkk2 = Sprites<blink2>(manan.Person);
        manan.blinkk2.Person = manan.Person;
        manan.blinkk2.Gnormal.name = "G2normal";
        manan.blinkk2.Ghappy.name = "G2happy";
        manan.blinkk2.Gslant.name = "G2slant";
        manan.blinkk2.Glook.name = "G2look";
        manan.blinkk2.Go0.name = "G2o";
        manan.Person.sprite = manan.blinkk.Gsleep;
        manan.Friend = Image("Friend", active: false);
        manan.friendblink = Sprites<friendblink>(manan.Friend);
        manan.friendblink.Person = manan.Friend;
        manan.friendblink.FConcern.name = "Fconcern";
        manan.Friend.sprite = manan.friendblink.Fhappy;

        manan.t = Box<think>("think", "narration");
        // This has to run after manan.t is set, because Choice reads manan.t.box as each button's
        // parent. The buttons start inactive, and think.Show activates those whose pending text is
        // not empty.
        manan.t.choices = new[] { Choice(1), Choice(2), Choice(3) };
        manan.s = Box<say>("say", "speech");

        var front = new GameObject("title");
        title = front.AddComponent<title>();
        // The front gets no Panel, so its alpha stays 1 and it starts active and shown.
        title.this_ = front.AddComponent<CanvasGroup>();
        title.manan = manan;
        title.text = Text("line", front);
        title.author = Image("author", front).gameObject;
        title.buttonsherhim = Panel("herhim", front);
        // The lambdas read the static title when clicked, so after a rebuild they reach the new
        // title.
        Button("her", title.buttonsherhim, () => title.Her());
        Button("him", title.buttonsherhim, () => title.Him());
        Named<AudioClip>(title);
        Named<AudioMixerSnapshot>(title);

        manan.pause = Panel("pause");
        var focus = manan.pause.gameObject.AddComponent<selectbutton>();
        // The resume button is the one that selectbutton refocuses.
        focus.buttonn = Button("resume", manan.pause, () => manan.Pause());
        Button("options", manan.pause, () => manan.OptionsOpen());
        Button("restart", manan.pause, () => manan.Restart());
        Button("quit", manan.pause, () => manan.Quit());
        manan.options = Panel("options");
        Button("back", manan.options, () =>
        {
            // The options close first, and then focus goes back to the pause menu.
            manan.OptionsClose();
            focus.Hm();
        });
        manan.ending = Panel("ending");
    }

    // Fills each field of that type with a placeholder named after the field.
    static void Named<T>(object o) where T : UnityEngine.Object, new()
    {
        foreach (var f in o.GetType().GetFields())
        {
            if (f.FieldType == typeof(T)) f.SetValue(o, new T { name = f.Name });
        }
    }

    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null) o.transform.parent = parent.transform;
        // The parent is set before activation so that activeInHierarchy already counts it. While
        // Build runs, the engine ignores activations, and Load then wakes every object that is
        // active in the hierarchy.
        o.SetActive(active);
        return o;
    }

    static Image Image(string name, GameObject parent = null, bool active = true)
    {
        var image = Child(name, parent, active).AddComponent<Image>();
        // The placeholder sprite takes the object's name, so the print shows, for example, "image
        // City: City" until a blink swaps it.
        image.sprite = new Sprite { name = name };
        return image;
    }

    static TextMeshProUGUI Text(string name, GameObject parent) => Child(name, parent).AddComponent<TextMeshProUGUI>();

    // A panel that starts hidden: think and say show by their alpha, the others are also inactive.
    static CanvasGroup Panel(string name, GameObject parent = null, bool active = false)
    {
        var panel = Child(name, parent, active).AddComponent<CanvasGroup>();
        panel.alpha = 0;
        return panel;
    }

    static Button Button(string name, CanvasGroup panel, Action click, bool active = true)
    {
        var o = Child(name, panel.gameObject, active);
        // The label is the button's name, so the host can click it by typing that name; think.Show
        // overwrites the labels of the choice buttons.
        o.AddComponent<TextMeshProUGUI>().text = name;
        var button = o.AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// Each call captures its own n, so button "2" reports Choice(2).
    /// </summary>
    static Button Choice(int n) => Button(n.ToString(), manan.t.box, () => manan.t.Choice(n), false);

    // A blink on that image, with its sprites.
    static T Sprites<T>(Image image) where T : MonoBehaviour, new()
    {
        var blink = image.gameObject.AddComponent<T>();
        Named<Sprite>(blink);
        return blink;
    }

    static T Box<T>(string name, string text) where T : textbox, new()
    {
        // The box is active, so its Update runs from the start. With alpha 0, Shown skips the box
        // and its text until SetActive(true) fades it in.
        var panel = Panel(name, active: true);
        var box = panel.gameObject.AddComponent<T>();
        box.box = panel;
        box.text = Text(text, panel.gameObject);
        return box;
    }
}
