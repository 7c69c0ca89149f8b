/*
 * Runs a branching dialogue sequence. Start fills a list of scene methods, and each time t's
 * thinkover or s's sayover event fires, nextScene invokes the entry at id. Each scene hands lines
 * or choices to t and s, swaps backgrounds and facial expressions, and switches audio snapshots,
 * glitch components and post-processing models. It then moves id on, either at once, in a
 * LeanTween completion callback or at the end of a coroutine; depending on t.ChoiceChosen the move
 * may skip entries or jump to an absolute index. One looping effect coroutine at a time is kept in
 * current and stopped before the next starts. Pause, the options panel, Restart and Quit run
 * beside the story and share the doingsomething flag and the saved music position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class mananager : MonoBehaviour
{
    // my so called special sauce
    public think t;
    public say s;

    /// <summary>
    /// Panel faded in and out by Pause over 0.7 s of unscaled time; its GameObject is active only
    /// while it is shown or fading.
    /// </summary>
    public CanvasGroup pause;
    /// <summary>
    /// Activated and faded to full over 2 s by ID100END, the last scene.
    /// </summary>
    public CanvasGroup ending;
    /// <summary>
    /// Faded by OptionsOpen and OptionsClose. Update treats an alpha of exactly 1 as open; while a
    /// fade is running, doingsomething blocks Cancel instead.
    /// </summary>
    public CanvasGroup options;
    public string her;

    #region not so special anymore

    /// <summary>
    /// Set when a fade starts and cleared in that fade's completion callback. OptionsOpen and
    /// OptionsClose do nothing while it is set, and Update ignores Cancel.
    /// </summary>
    bool doingsomething; // it prevents misuses of the Lean Tween; since it can break the game stuff.
    /// <summary>
    /// Toggled by Pause: false means the next call pauses, true means it resumes.
    /// </summary>
    bool paused; // For the funny pausing stuff so we can return to the main menu if needed

    /// <summary>
    /// Index into scenes of the method nextScene runs next. Scenes move it themselves: by 1, by a
    /// larger offset to skip entries, or by assigning an absolute index.
    /// </summary>
    int id; // This id calls up the scene


    /// <summary>
    /// Profile shared by every effect coroutine; they enable and disable its models and rewrite
    /// their settings on each step.
    /// </summary>
    [Header("Image Effects")] public PostProcessingProfile postProfile; // this is needed to call each image effect
    public
        GlitchEffect
            glitchEffect; // art of the main glitch effect, the biggiest one (also the one all the weird colors come from)

    public
        Kino.AnalogGlitch
            analog; // another type of glitch, this one does the flicking and weird scan lines, once again core of my glitch effect

    public
        Kino.DigitalGlitch
            digital;
    [Header("Audio Stuff")] public AudioSource sfx; // where the door slams, and the alarm rings
    [Header("Audio Stuff")] public AudioSource music; // for the music

    public
        AudioMixerSnapshot fadeup; // audio settings, needed for the scene change; it fades up the music, so it doesn't start too abruptly
    //everthing else below are the snapshots for each audio effect

    public AudioMixerSnapshot drown;
    /// <summary>
    /// Transitioned to by ID81 (over 4 s) and by ending3 (over 1 s).
    /// </summary>
    public AudioMixerSnapshot extremedrown;

    /// <summary>
    /// Played once by id101, which then sets it to null.
    /// </summary>
    public AudioClip alarm;
    /// <summary>
    /// Played by ID17City; both of its branches then set it to null.
    /// </summary>
    public AudioClip doorslam;
    /// <summary>
    /// Played as the friend's room appears, in fiftytwo and in ID76Ending2.
    /// </summary>
    public AudioClip tofriend;

    [Space(20)]
    public Image City; //city background as seen in the 2nd scene

    public Image Person; //bedroom background
    public Image Friend; //that room in the end there, and also a bit in scene 52
    /// <summary>
    /// Whiteout and vignetteVfx are started beside the loop held here and are never stored in it,
    /// so StopCoroutine(current) does not end them. vignetteVfx itself stops whatever current
    /// holds.
    /// </summary>
    private Coroutine current; // there can only be one image effect THAT CHANGES things at once; so yeah;
    /// <summary>
    /// Signature shared by every scene method: no arguments and no result.
    /// </summary>
    public delegate void actions(); // necessary for each scene

    /// <summary>
    /// startStory destroys one of blinkk and blinkk2 and leaves the survivor in blinkk, with
    /// blinkk2 set to null. For that assignment to compile, blink2 must be assignable to blink.
    /// Every scene after that calls only blinkk.
    /// </summary>
    public blink blinkk; //so that we can specify which blink to customize, since we have different expressions between
    public blink2 blinkk2; // both Gender saves we decided to have, since they need to show the same reactions, but in a . pronon way
    /// <summary>
    /// Used from the friend scenes onward (fiftytwo and later) for the friend's expressions and
    /// blinking.
    /// </summary>
    public friendblink friendblink; //each character has a specific script who changes their faces; 
    /// <summary>
    /// Set in Start to the list position of ID48Ending1, which is 66 with the current list.
    /// ID3236VyBad, ID38 and ID466ItsJustaNumber jump there, and repeat the lookup if the value is
    /// still the default 0.
    /// </summary>
    private int idending1; // will be used to get the idnex of the one-nightstand fling dilouge, so that once I return back to it.
    #endregion

    /// <summary>
    /// A scene's position in this list is its id, so every relative offset in the scenes counts
    /// through this order.
    /// </summary>
    private List<actions> scenes;// this list will tell the game which methods needs to be called, in order. 

    #region mini vfx functions
    /// <summary>
    /// City colour and bloom loop, run as current. It first zeroes hue, temperature, tint and
    /// bloom, then ramps temperature to 11.3 and tint to -0.7 over half a second in 0.1 s steps.
    /// After that it swings forever between that warm state and a bright cool one (bloom 1,
    /// temperature -11, tint 7), each leg taking 5 s in 0.1 s steps.
    /// </summary>
    IEnumerator cityVFx()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        postProfile.bloom.enabled = true;
        postProfile.colorGrading.enabled = true;
        var time = 5f;
        yield return null;
        // The settings are copied into locals, edited, and written back through the setter on
        // every step; editing the locals alone does not reach the profile.
        BloomModel.Settings b = postProfile.bloom.settings;
        ColorGradingModel.Settings cg = postProfile.colorGrading.settings;
        cg.basic.hueShift = 0;
        cg.basic.temperature = 0;
        cg.basic.tint = 0;
        b.bloom.intensity = 0;
        postProfile.bloom.settings = b;
        // t rises in 0.2 steps and the loop ends before t reaches 1, so the first leg below starts
        // from the exact end values 11.3 and -0.7.
        for (float i = 0; i < 0.5f; i += 0.1f)
        {
            float t = (i / 0.5f);
            cg.basic.temperature = Mathf.Lerp(0f, 11.3f, t);
            cg.basic.tint = Mathf.Lerp(0, -0.7f, t);
            postProfile.colorGrading.settings = cg;
            yield return wait;
        }

        // Never ends by itself; only StopCoroutine on current halts it.
        while (true)
        {
            for (float i = 0; i < time; i += 0.1f)
            {
                var t = i / time;
                // Smoothstep easing at both ends of each leg. With time 5: at i = 1 s, t = 0.2
                // becomes 0.04 × 2.6 = 0.104, so bloom is 0.104; at i = 2.5 s, t stays 0.5.
                t = t * t * (3.0f - 2.0f * t);
                b.bloom.intensity = Mathf.Lerp(0, 1f, t);
                cg.basic.temperature = Mathf.Lerp(11.3f, -11f, t);
                cg.basic.tint = Mathf.Lerp(-0.7f, 7, t);
                postProfile.bloom.settings = b;
                postProfile.colorGrading.settings = cg;
                yield return wait;
            }

            for (float i = 0; i < time; i += 0.1f)
            {
                var t = i / time;
                t = t * t * (3.0f - 2.0f * t);
                b.bloom.intensity = Mathf.Lerp(1f, 0f, t);
                cg.basic.temperature = Mathf.Lerp(-11f, 11.3f, t);
                cg.basic.tint = Mathf.Lerp(7, -0.7f, t);
                postProfile.bloom.settings = b;
                postProfile.colorGrading.settings = cg;
                yield return wait;
            }
        }
    }

    /// <summary>
    /// Bedroom bloom pulse with colour grading off. Bloom swings between 0 and 0.3, one second each
    /// way, advanced by Time.deltaTime every frame instead of in fixed 0.1 s steps.
    /// </summary>
    IEnumerator personVfx()
    {
        postProfile.bloom.enabled = true;
        postProfile.colorGrading.enabled = false;
        var time = 1f;
        yield return null;
        BloomModel.Settings b = postProfile.bloom.settings;
        while (true)
        {
            for (float i = 0; i < time; i += Time.deltaTime)
            {
                var t = i / time;
                // Quadratic ease-in: at i = 0.5 s, t = 0.25, so bloom is 0.075 on the way up.
                // While Time.timeScale is 0, deltaTime is 0, so the pulse freezes during pause.
                t *= t;
                b.bloom.intensity = Mathf.Lerp(0, 0.3f, t);
                postProfile.bloom.settings = b;
                yield return null;
            }

            for (float i = 0; i < time; i += Time.deltaTime)
            {
                var t = i / time;
                t *= t;
                b.bloom.intensity = Mathf.Lerp(0.3f, 0, t);
                postProfile.bloom.settings = b;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Friend-room grading loop with bloom off. It ramps temperature to -4.5 and tint to 9.2 over
    /// half a second, then swings temperature between -4.5 and 6.3, tint between 9.2 and -4.3 and
    /// hue shift between -10 and 7, at 2 s per leg in 0.1 s steps.
    /// </summary>
    IEnumerator FriendVfx()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        postProfile.bloom.enabled = false;
        postProfile.colorGrading.enabled = true;
        var time = 2f;
        yield return null;
        ColorGradingModel.Settings cg = postProfile.colorGrading.settings;
        for (float i = 0; i < 0.5f; i += 0.1f)
        {
            float t = (i / 0.5f);
            cg.basic.temperature = Mathf.Lerp(0f, -4.5f, t);
            cg.basic.tint = Mathf.Lerp(0, 9.2f, t);
            postProfile.colorGrading.settings = cg;
            yield return wait;
        }

        while (true)
        {
            for (float i = 0; i < time; i += 0.1f)
            {
                var t = i / time;
                t = t * t * (3.0f - 2.0f * t);
                cg.basic.temperature = Mathf.Lerp(-4.5f, 6.3f, t);
                cg.basic.tint = Mathf.Lerp(9.2f, -4.3f, t);
                // Hue shift is not part of the opening ramp, so the first step jumps it from
                // whatever value the profile held to -10.
                cg.basic.hueShift = Mathf.Lerp(-10, 7f, t);
                postProfile.colorGrading.settings = cg;
                yield return wait;
            }

            for (float i = 0; i < time; i += 0.1f)
            {
                var t = i / time;
                t = t * t * (3.0f - 2.0f * t);
                cg.basic.temperature = Mathf.Lerp(6.3f, -4.5f, t);
                cg.basic.tint = Mathf.Lerp(-4.3f, 9.2f, t);
                cg.basic.hueShift = Mathf.Lerp(7f, -10f, t);
                postProfile.colorGrading.settings = cg;
                yield return wait;
            }
        }
    }
    #endregion

    /// <summary>
    /// Sets up the run before any input. It fills scenes, points id at the first entry, hooks both
    /// end-of-text events to nextScene, starts the menu effect as current, and turns off the
    /// effects that later scenes switch on.
    /// </summary>
    void Start()
    {
        Application.targetFrameRate = 50; 
        // Relative jumps (id += n) and absolute ones (IndexOf, Count - 1) both depend on this
        // order, so inserting or removing an entry shifts every relative jump that crosses it.
        // With this list, ID48Ending1 is at 66, ID49AfterThatMorning at 67, ID77 at 96,
        // ID84Ending3 at 103 and ID100END at 105.
        scenes = new List<actions>
        {
            ID1, Id2, Id3, ID4, ID41, ID45, ID5, ID6, ID7, ID8, ID9, ID10, ID11, ID12, ID122, ID123, ID1231, ID1232,
            ID1233, ID13, ID14, ID15, ID16Breakfast, ID165, ID166, ID17City, ID18, ID19, ID20, ID22, ID23, ID24, ID25, ID26, ID27, ID28, ID29Bad, ID30Bad, ID31,
            ID32VyBad, ID321VyBad, ID322VyBad, ID323VyBad, ID3232VyBad, ID3233VyBad, ID3234VyBad, ID3235VyBad,
            ID3236VyBad, ID33Awesome, ID335Awesome, ID34, ID35, ID36, ID37, ID38, ID39, ID40, ID_41, ID42, ID43, ID44,
            ID_45, ID46ItsJustaNumber, ID465ItsJustaNumber, ID466ItsJustaNumber, ID47, ID48Ending1,
            ID49AfterThatMorning,
            ID50, ID51, ID52GoodFriend, ID53, ID54, ID55, ID56, ID57, ID58, ID59, ID60, ID61, ID62, ID625, ID63, ID64,
            ID65, ID66, ID67, ID68Ending2, ID69Ending2, ID70Ending2, ID71Ending2, ID72Ending2, ID73Ending2,
            ID74Ending2, ID75Ending2,
            ID76Ending2, ID77, ID78, ID79, ID80, ID81, ID82, ID83YearsPass, ID84Ending3, ID85ending3, ID100END
        };
        id = 0;
        // From here on, each firing of either event runs the scene at id; a scene that has not yet
        // moved id is run again by the next event.
        t.thinkover += nextScene;
        s.sayover += nextScene;
        // current starts as the menu loop; startStory stops it before the first scene.
        current = StartCoroutine(MainMenuVfx());
        glitchEffect.enabled = false;
        postProfile.grain.enabled = false;
        postProfile.vignette.enabled = false;
        // Restores the music position that Restart saved. PlayerPrefs.GetInt returns 0 when the
        // key is missing, and Quit writes 0, so a fresh launch plays the track from the start.
        music.timeSamples = PlayerPrefs.GetInt("audiotime");
        // Delegate equality compares target and method, so IndexOf matches the list entry built
        // from the same method group; with this list the result is 66.
        idending1 = scenes.IndexOf(ID48Ending1);
    }

    /// <summary>
    /// Menu loop kept in current until startStory stops it. It pulses analog scan-line jitter (0 to
    /// 0.06), colour drift (0 to 0.01), digital intensity (0 to 0.01) and bloom (0 to 1) together,
    /// 1 s each way in 0.1 s steps with smoothstep easing.
    /// </summary>
    IEnumerator MainMenuVfx()
    {
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        postProfile.bloom.enabled = true;
        postProfile.colorGrading.enabled = false;
        var time = 1f;
        yield return null;
        BloomModel.Settings b = postProfile.bloom.settings;
        while (true)
        {
            for (float i = 0; i < time; i += 0.1f)
            {
                var t = i / time;
                t = t * t * (3.0f - 2.0f * t);
                analog.scanLineJitter = Mathf.Lerp(0f, 0.06f, t);
                analog.colorDrift = Mathf.Lerp(0f, 0.01f, t);
                digital.intensity = Mathf.Lerp(0, 0.01f, t);
                b.bloom.intensity = Mathf.Lerp(0, 1f, t);
                postProfile.bloom.settings = b;
                yield return wait;
            }

            for (float i = 0; i < time; i += 0.1f)
            {
                var t = i / time;
                t = t * t * (3.0f - 2.0f * t);
                analog.scanLineJitter = Mathf.Lerp(0.06f, 0f, t);
                analog.colorDrift = Mathf.Lerp(0.01f, 0f, t);
                digital.intensity = Mathf.Lerp(0.01f, 0, t);
                b.bloom.intensity = Mathf.Lerp(1f, 0f, t);
                postProfile.bloom.settings = b;
                yield return wait;
            }
        }
    }

    /// <summary>
    /// Public entry that begins play; the delay and setup are done in startStory.
    /// </summary>
    public void Starting()
    {StartCoroutine(startStory());}

    /// <summary>
    /// After 0.6 s, stops the menu loop and turns off the two glitch components it drove. It keeps
    /// the blink component that matches her, destroys the other, fades the fadeup snapshot in over
    /// 0.6 s, and runs the scene at id, which is still 0 (ID1).
    /// </summary>
    IEnumerator startStory()
    {
        yield return new WaitForSeconds(0.6f);
        StopCoroutine(current);
        analog.enabled = false;
        digital.enabled = false;
        // When her is "her", blinkk stays and blinkk2 goes. Otherwise blinkk2 moves into the
        // blinkk slot, so later scenes never need to know which component is in use.
        if (her == "her")
        {
            s.Girl = true;
            Destroy(blinkk2);
            blinkk2 = null;
        }
        else
        {
            s.Girl = false;
            Destroy(blinkk);
            blinkk = blinkk2;
            blinkk2 = null;
        }
        fadeup.TransitionTo(0.6f);
        // Runs the first scene directly, since no end-of-text event has fired yet.
        nextScene();
    }

    /// <summary>
    /// Runs the scene at id. It is reached from the t and s events, from startStory, and directly
    /// from ID3236VyBad. id is used exactly as the scenes left it.
    /// </summary>
    void nextScene()
    {
        scenes[id].Invoke();
    }

    /// <summary>
    /// Cancel handling, skipped while a fade is running. If the options panel is fully shown it is
    /// closed and Hm() is called on the pause panel's selectbutton; otherwise the pause panel is
    /// toggled.
    /// </summary>
    void Update()
    {
        if (Input.GetButtonDown("Cancel") && !doingsomething)
        {
            if (options.alpha == 1)
            {
                OptionsClose();
                pause.gameObject.GetComponent<selectbutton>().Hm();
            }
            else
            {
                Pause();
            }
        }
    }

    /// <summary>
    /// Writes 0 as the saved music position so the next launch starts the track from the beginning,
    /// then quits.
    /// </summary>
    public void Quit()
    {
        PlayerPrefs.SetInt("audiotime", 0);
        Application.Quit();
    }

    /// <summary>
    /// Saves the current music sample position for Start to restore. It resets Time.timeScale,
    /// because a pause freeze is global and would carry into the reloaded scene, then reloads build
    /// index 0.
    /// </summary>
    public void Restart()
    {
        PlayerPrefs.SetInt("audiotime", music.timeSamples);
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Activates the options panel at alpha 0 and fades it to 1 over 0.4 s. setIgnoreTimeScale
    /// keeps the tween running while Pause holds Time.timeScale at 0.
    /// </summary>
    public void OptionsOpen()
    {
        if (!doingsomething)
        {
            doingsomething = true;
            options.alpha = 0;
            options.gameObject.SetActive(true);
            LeanTween.value(0f, 1f, 0.4f)
                .setIgnoreTimeScale(true)
                .setEaseInQuad()
                .setOnUpdate(
                    delegate(float val)
                    {
                        options.alpha =val;
                    }).setOnComplete(
                    delegate()
                    {
                        doingsomething = false;
                    });
        }
    }

    /// <summary>
    /// Mirrors OptionsOpen: fades to 0 over 0.4 s and deactivates the panel only in the completion
    /// callback, so it stays visible throughout the fade.
    /// </summary>
    public void OptionsClose()
    {
        if (!doingsomething)
        {
            doingsomething = true;
            LeanTween.value(1f, 0f, 0.4f)
                .setIgnoreTimeScale(true)
                .setEaseInQuad()
                .setOnUpdate(
                    delegate(float val)
                    {
                        options.alpha =val;
                    }).setOnComplete(
                    delegate()
                    {
                        options.gameObject.SetActive(false);
                        doingsomething = false;
                    });
        }
    }

    /// <summary>
    /// Toggles pause with a 0.7 s fade on unscaled time. Pausing freezes Time.timeScale before the
    /// panel fades in. Resuming restores it only when the fade-out completes, so coroutines,
    /// WaitForSeconds and scaled tweens stay frozen until the panel is gone.
    /// </summary>
    public void Pause()
    {
        // Cleared by whichever completion callback runs at the end of the fade.
        doingsomething = true;
        if (!paused)
        {
            Time.timeScale = 0;
            paused = true;
            pause.alpha = 0;
            pause.gameObject.SetActive(true);
            LeanTween.value(0f, 1f, 0.7f)
                .setIgnoreTimeScale(true)
                .setEaseInQuad()
                .setOnUpdate(
                    delegate(float val)
                    {
                        pause.alpha =val;
                    }).setOnComplete(
                    delegate()
                    {
                        doingsomething = false;
                    });
        }
        else
        {
            paused = false;
            LeanTween.value(1f, 0f, 0.7f)
                .setIgnoreTimeScale(true)
                .setEaseInQuad()
                .setOnUpdate(
                    delegate(float val)
                    {
                        pause.alpha =val;
                    }).setOnComplete(
                    delegate()
                    {
                        pause.gameObject.SetActive(false);
                        doingsomething = false;

                        // Set after the panel is deactivated, so the story resumes only once the
                        // panel is hidden.
                        Time.timeScale = 1;
                    });
        }
    }

    /// <summary>
    /// Raises the glitch one step, using analog.scanLineJitter as the step marker; if glitchEffect
    /// is off, all three components are switched on and jitter is reset to 0. Tracing from off: the
    /// first call takes the last branch and sets jitter 0.02. The next sees 0.02 &gt; 0.019 and
    /// sets 0.069, the next sees 0.069 &gt; 0.04 and sets 0.1, and after that 0.1 &gt; 0.09 keeps
    /// the maximum values with jitter left at 0.1.
    /// </summary>
    public void IncreaseGlitch()
    {
        if (!glitchEffect.enabled)
        {
            glitchEffect.enabled = true;
            analog.enabled = true;
            digital.enabled = true;
            analog.scanLineJitter = 0f;
        }

        // Scenes that write jitter directly change where the next step lands: after ID3232VyBad
        // sets 0.05, a call goes straight to the 0.1 level.
        if (analog.scanLineJitter > 0.09f)
        {
            //max
            glitchEffect.colorIntensity = 0.33f;
            glitchEffect.intensity = 0.55f;
            digital.intensity = 0.04f;
            analog.colorDrift = 0.02f;
        }
        else if (analog.scanLineJitter > 0.04f)
        {
            glitchEffect.colorIntensity = 0.33f;
            glitchEffect.intensity = 0.45f;
            digital.intensity = 0.03f;
            analog.scanLineJitter = 0.1f;
            analog.colorDrift = 0.015f;
        }
        else if (analog.scanLineJitter > 0.019f)
        {
            glitchEffect.colorIntensity = 0.14f;
            glitchEffect.intensity = 0.2f;
            digital.intensity = 0.02f;
            analog.colorDrift = 0.01f;
            analog.scanLineJitter = 0.069f;
        }
        else
        {
            // The lowest step does not set colorIntensity or colorDrift, so both keep whatever
            // value they last had.
            glitchEffect.intensity = 0.092f;
            digital.intensity = 0.01f;
            analog.scanLineJitter = 0.02f;
        }
    }

    #region The ScenesYu!

    /// <summary>
    /// First scene: hands t the two opening lines, shows it, and moves on to Id2.
    /// </summary>
    public void ID1()
    {
        string[] lines = {"I moved to a new place recently,", "And found someone."};
        t.NewINput(new Queue<string>(lines));
        t.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Bedroom opening: starts the bedroom pulse as current, sets the sleeping face, and fades
    /// Person in from transparent over 1 s. The narration is queued at once but shown only when the
    /// fade completes; that callback also hides City and moves id on.
    /// </summary>
    void Id2()
    {
        // here is summoned the bedroom background.
        current = StartCoroutine(personVfx()); // summons glow up/glow down vfx coroutine
        t.SetActive(false);
        blinkk.switchimage(Expression.sleep);
        
        Person.color = new Color(1, 1, 1, 0f);
        Person.gameObject.SetActive(true);
        string shed = her == "her" ? "She'd" : "He'd";
        string[] lines = {
            "I woke up next to " + her + " again.", shed + " told me,", "Hey, this is a one-time thing,", "I have this and that,",
            "and I said yeah, of course, me too -", "Yet here we are."
        };
        t.NewINput(new Queue<string>(lines));
        LeanTween.alpha(Person.rectTransform, 1, 1f).setEaseInOutCubic()
            .setOnComplete(delegate
            {
                t.SetActive(true);
                City.gameObject.SetActive(false); // prepare camera for next scene; since now we are no longer out doors by the city.
                Person.color = new Color(1, 1, 1, 1f);
                id += 1;
            });
    }

    /// <summary>
    /// Plays the waking animation and offers the first three-way choice; delayChoice makes the id
    /// increment.
    /// </summary>
    void Id3()
    {
        t.SetActive(false);
        StartCoroutine(blinkk.wakingupto(true));
        StartCoroutine(delayChoice("Hi.", "That was pretty good.", "You should get going."));
    }

    /// <summary>
    /// Shared choice prompt: waits 0.9 s, hands the options to t, shows t and moves id on. Two-way
    /// prompts pass string.Empty as the third option. Scenes that call this leave id alone
    /// themselves, so the advance happens 0.9 s later.
    /// </summary>
    IEnumerator delayChoice(string choice1, string choice2, string choice3 = "")
    {
        yield return new WaitForSeconds(0.9f);
        t.Choices(choice1, choice2, choice3);
        t.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Echoes the chosen line through s; a ChoiceChosen outside 1 to 3 leaves s untouched but id
    /// still advances.
    /// </summary>
    void ID4()
    {
        Debug.Log("huh");
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[] {"Hi."}));
            s.SetActive(true);
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[] {"That was pretty good."}));
            s.SetActive(true);
        }
        else if (t.ChoiceChosen == 3)
        {
            s.NewINput(new Queue<string>(new[] {"You should get going."}));
            s.SetActive(true);
        }

        id += 1;
    }

    /// <summary>
    /// Reply to the first choice. Choice 3 adds an extra 1, skipping ID45 ("Look -") and landing on
    /// ID5; choices 1 and 2 go to ID45.
    /// </summary>
    void ID41()
    {
        if (t.ChoiceChosen == 1)
        {
            blinkk.switchimage(Expression.happy);
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] { "Hey."}));
            s.ContinueInput();
        }

        else if (t.ChoiceChosen == 2)
        {
            blinkk.switchimage(Expression.happy);
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Haha, feeling's mutual."}));
            s.ContinueInput();
        }

        else if (t.ChoiceChosen == 3)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Yeah. Just, one thing -"}));
            s.ContinueInput();
            id += 1;
        }

        StartCoroutine(blinkk.blinking());

        id += 1;
    }

    void ID45()
    {
        blinkk.switchimage(Expression.normal);
        s.NewINput(new Queue<string>(new[] {"Look -"}));
        s.ContinueInput();
        id += 1;
    }

    void ID5()
    {
        //ok so neither character has enough self awareness to not flirt anymore, hence why I had to resort to this.
        // you can read her lines but like , it is kind of a speach line, to say anything else wuold be confusing
        StartCoroutine(blinkk.blinking());
        blinkk.switchimage(Expression.slant);
        s.NewINput(new Queue<string>(new[]
            {"It's been great and all,", "But it'd be the best for both of us..", "if we kept this to a two-night stand."}));
        s.ContinueInput();
        id += 1;
    }

    /// <summary>
    /// No new prompt comes until ID12, so ID7 through ID12 all branch on the answer given here.
    /// </summary>
    void ID6()
    {
        StartCoroutine(blinkk.blinking());
        s.SetActive(false);
        StartCoroutine(delayChoice("30-minutes stand, you mean?", "Will we see each other again?", "Sure."));
    }

    void ID7()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"30-minutes stand, you mean?"}));
            s.SetActive(true);
        }

        else if (t.ChoiceChosen == 2)
        {
            s.OtherPerson();
            StartCoroutine(blinkk.blinking());
            s.NewINput(new Queue<string>(new[] {"Will we see each other again?"}));
            s.SetActive(true);
        }

        else if (t.ChoiceChosen == 3)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Sure.", "No time for that ‘it's complicated' stuff."}));
            s.SetActive(true);
            StartCoroutine(blinkk.blinking());
        }

        id += 1;
    }

    /// <summary>
    /// Only choice 2 visits ID9. Choices 1 and 3 add 1 here plus the shared 1 and land on ID10 at
    /// index 11. Choice 2 switches on light analog and digital glitch without glitchEffect, then
    /// goes to index 10.
    /// </summary>
    void ID8()
    {
        if (t.ChoiceChosen == 1)
        {
            blinkk.switchimage(Expression.happy);
            StartCoroutine(blinkk.blinking());
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Ha, we lasted longer than that -"}));
            s.ContinueInput();
            id += 1;
        }

        else if (t.ChoiceChosen == 2)
        {
            blinkk.switchimage(Expression.normal);
            s.OtherPerson();
            analog.enabled = true;
            analog.scanLineJitter = 0.02f;
            StartCoroutine(blinkk.blinking());
            digital.enabled = true;
            digital.intensity = 0.01f;
            s.NewINput(new Queue<string>(new[] {"Maybe.", "I like you, I just.."}));
            s.ContinueInput();
        }

        else if (t.ChoiceChosen == 3)
        {
            blinkk.switchimage(Expression.happy);
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[]
            {
                "Hey, great idea;", "I'll add you on Facebook and put our status as ‘it's complicated'.",
                "Heh. Just kidding."
            }));
            s.ContinueInput();
            StartCoroutine(blinkk.blinking());
            id += 1;
        }

        id += 1;
    }

    /// <summary>
    /// Strengthens the glitch that ID8 set up (jitter 0.07, digital 0.03); glitchEffect stays off.
    /// </summary>
    void ID9()
    {
        blinkk.switchimage(Expression.slant);
        analog.scanLineJitter = 0.07f;
        digital.intensity = 0.03f;
        s.NewINput(new Queue<string>(new[] {"Don't think it'll turn out well."}));
        s.ContinueInput();
        StartCoroutine(blinkk.blinking());
        id += 1;
    }

     /// <summary>
     /// Alarm interruption. It turns both glitch components off, hides s and plays the alarm after
     /// 0.6 s. After another 0.6 s it shows the surprised face and a line picked by the ID6 answer;
     /// 0.6 s after that, blinking starts and id advances.
     /// </summary>
     IEnumerator id101()
    {
        var wait = new WaitForSeconds(0.6f);
        analog.enabled = false;
        digital.enabled = false;
        s.SetActive(false);
        yield return wait;
        sfx.PlayOneShot(alarm);
        yield return wait;
        blinkk.switchimage(Expression.oh);
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[] {"Oh, I really gotta go -"}));
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[] {"Look, I really gotta go -"}));
        }
        else if (t.ChoiceChosen == 3)
        {
            s.NewINput(new Queue<string>(new[] {"Agh, I'm gonna be late -"}));
        }

        s.SetActive(true);
        yield return wait;
        StartCoroutine(blinkk.blinking());
        alarm = null;
        id += 1;
    }

    void ID10()
    {
        StartCoroutine(id101());
    }

    /// <summary>
    /// Choice 1 adds 6 plus 1, going from index 12 to ID13 at 19 and skipping the pants and
    /// breakfast-offer branch. Choices 2 and 3 continue to ID12.
    /// </summary>
    void ID11()
    {
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[] {"Where'd I put my pants.."}));
            id += 6;
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[] {"Maybe we'll see each other around the city?"}));
            }
        else if (t.ChoiceChosen == 3)
        {

            s.NewINput(new Queue<string>(new[] {"Where are my pants -"}));
            }
        s.ContinueInput();
        blinkk.switchimage(Expression.leave);
        id += 1;
    }

    /// <summary>
    /// Reached only with choice 2 or 3 from ID6. Choice 2 offers goodbye options and lands on ID122
    /// (14) after delayChoice's increment. Choice 3 adds 1 now and 1 later, landing on ID123 (15).
    /// </summary>
    void ID12()
    {
        s.SetActive(false);
        if (t.ChoiceChosen == 2)
        {
            //choice twoo
            StartCoroutine(delayChoice("I hope so.", "Want to stay for breakfast?", "Bye."));
        }
        else if (t.ChoiceChosen == 3)
        {
            StartCoroutine(delayChoice("They're on my dresser.", "They've magically disappeared.", "Thrown out the window."));
            id += 1;
        }
    }

    /// <summary>
    /// From 14: choices 1 and 3 add 11 and reach ID17City (25); choice 2 adds 8 and reaches
    /// ID16Breakfast (22).
    /// </summary>
    void ID122()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"I hope so."}));
            s.SetActive(true);
            id += 10;
        }
        else if (t.ChoiceChosen == 2)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Want to stay for breakfast?", "I've been told I'm a great cook."}));
            s.SetActive(true);
            id += 7;
        }
        else if (t.ChoiceChosen == 3)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Bye."}));
            s.SetActive(true);
            id += 10;
            blinkk.switchimage(Expression.empty);
        }

        id += 1;
    }

    /// <summary>
    /// From 15: choices 1, 2 and 3 land on ID1231, ID1232 and ID1233 (16, 17 and 18).
    /// </summary>
    void ID123()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Your pants are on my dresser."}));
            s.SetActive(true);
        }
        else if (t.ChoiceChosen == 2)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Your pants have magically disappeared."}));
            s.SetActive(true);
            id += 1;
        }
        else if (t.ChoiceChosen == 3)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"I think I threw your pants out the window.."}));
            s.SetActive(true);
            id += 2;
        }

        id += 1;
    }

    /// <summary>
    /// Disables all three glitch components but leaves their values. Because glitchEffect is then
    /// off, the next IncreaseGlitch resets jitter and starts again from the lowest step.
    /// </summary>
    public void TurnOffGlitch()
    {
        analog.enabled = false;
        digital.enabled = false;
        glitchEffect.enabled = false;
    }

    /// <summary>
    /// 16 plus 3 reaches ID13 (19). ID1232 adds 2 and ID1233 adds 1 to reach the same scene, so all
    /// three pants replies rejoin there.
    /// </summary>
    void ID1231()
    {
        blinkk.switchimage(Expression.empty);
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[] {"Thanks!!"}));
        s.ContinueInput();
        id += 2;
        id += 1;
    }
    void ID1232()
    {
        blinkk.switchimage(Expression.empty);
        s.OtherPerson(false);
        s.NewINput(new Queue<string>(new[] {"Haha, you're real helpful."}));
        s.ContinueInput();
        id += 1;
        id += 1;
    }
    void ID1233()
    {
        blinkk.switchimage(Expression.empty);
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[] {"Oh great."}));
        s.ContinueInput();
        id += 1;
    }
    void ID13()
    {
        s.NewINput(new Queue<string>(new[] {"I'd say see ya, but. Well.", "Goodbye."}));
        s.ContinueInput();
        id += 1;
    }

    /// <summary>
    /// Prompt shared by the pants branch and by ID11's choice 1.
    /// </summary>
    void ID14()
    {
        s.SetActive(false);
        StartCoroutine(delayChoice("Want to stay for breakfast?", "Bye.", "See ya."));
    }

    /// <summary>
    /// From 21: choice 1 leads on to ID16Breakfast (22); choices 2 and 3 add 4 and go straight to
    /// ID17City (25).
    /// </summary>
    void ID15()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Want to stay for breakfast?", "I've been told I'm a great cook."}));
            s.SetActive(true);
        }
        else if (t.ChoiceChosen == 2)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"Bye."}));
            s.SetActive(true);
            id += 3;
        }
        else if (t.ChoiceChosen == 3)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[] {"See ya."}));
            s.SetActive(true);
            id += 3;
        }

        id += 1;
    }

    void ID16Breakfast()
    {
                s.NewINput(new Queue<string>(new[] {"Argh.."}));
        s.OtherPerson();
        s.ContinueInput();
        id += 1;
    }

    void ID165()
    {
        s.NewINput(new Queue<string>(new[] {"Let's go! I can't deny free food!"}));
        blinkk.switchimage(Expression.empty);
        s.ContinueInput();
        id += 1;
    }

    /// <summary>
    /// Leaves the bedroom after breakfast. It swaps current to the city loop, activates City under
    /// Person and fades Person out over 1 s. City is left active, which makes ID17City take its
    /// leftAfterBreakfast branch.
    /// </summary>
    void ID166()
    {
        s.SetActive(false);
        StopCoroutine(current);
        current = StartCoroutine(cityVFx());
        City.gameObject.SetActive(true);
        LeanTween.alpha(Person.rectTransform, 0, 1f).setEaseInOutCubic().setOnComplete(
            delegate()
            {
                t.NewINput(new Queue<string>(new[]
                {
                    "I cooked us breakfast.", "Conversation wasn't as awkward as I thought it'd be.",
                    "I wouldn't mind having it again.", "I didn't tell " + her + " that."
                }));
                t.SetActive(true);
                Person.gameObject.SetActive(false);
                id += 1;
            });
    }

    /// <summary>
    /// Reached from the breakfast path, where City is already active, or from the goodbye paths,
    /// where City has been hidden since Id2. Only the second case fades from bedroom to city here.
    /// The first waits 2 s in leftAfterBreakfast and adds the "left." line. Both advance to ID18.
    /// </summary>
    void ID17City()
    {
        t.SetActive(false);
        sfx.PlayOneShot(doorslam);
        var shed = her == "her" ? "She'd" : "He'd";

        if (!City.isActiveAndEnabled)
        {
            s.SetActive(false);
            City.gameObject.SetActive(true);
            StopCoroutine(current);
            current = StartCoroutine(cityVFx());
            LeanTween.alpha(Person.rectTransform, 0, 2f).setDelay(1).setEaseInOutCubic().setOnComplete(
                delegate()
                {
                    doorslam = null;
                    TurnOffGlitch();
                    t.NewINput(new Queue<string>(new[]
                    {
                        "I kept meeting " + her + " after that,", "Not on purpose;",
                        "We just seemed to be in the right place at the right time.", shed + " say something like,",
                        "\"What a coincidence! Nice to see you again!\"", "And I'd reply,"
                    }));
                    t.SetActive(true);
                    Person.gameObject.SetActive(false);
                    id += 1;
                });
        }
        else
        {
            StartCoroutine(leftAfterBreakfast());
        }
    }

    /// <summary>
    /// Prefixes "She left." or "He left." to the same meeting lines the other branch shows, then
    /// advances id.
    /// </summary>
    IEnumerator leftAfterBreakfast()
    {
        var shed = her == "her" ? "She'd" : "He'd";
        var she = her == "her" ? "She" : "He";
        yield return new WaitForSeconds(2);
        t.NewINput(new Queue<string>(new[]
        {
            she+" left.",
            "I kept meeting " + her + " after that,", "Not on purpose;",
            "We just seemed to be in the right place at the right time.", shed + " say something like,",
            "\"What a coincidence! Nice to see you again!\"", "And I'd reply,"
        }));
        doorslam = null;
        t.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Prompt whose answer is read by both ID19 and ID20.
    /// </summary>
    void ID18()
    {
        t.SetActive(false);
        StartCoroutine(delayChoice("Want to grab a drink?", "Want to come over to my place?", "I've got to go."));
    }

    void ID19()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson(true);
            s.NewINput(new Queue<string>(new[] {"Same! Want to grab a drink?"}));
            s.SetActive(true);
        }
        else if (t.ChoiceChosen == 2)
        {
            s.OtherPerson(true);
            s.NewINput(new Queue<string>(new[] {"Yeah. Want to come over to my place?"}));
            s.SetActive(true);
        }
        else if (t.ChoiceChosen == 3)
        {
            s.OtherPerson(true);
            s.NewINput(new Queue<string>(new[] {"Yeah, well; I've got to go."}));
            s.SetActive(true);
        }

        id += 1;
    }


    /// <summary>
    /// Choices 1 and 2 continue to ID22; choice 3 ends the story early through Ending4.
    /// </summary>
    void ID20()
    {
        s.SetActive(false);
        if (t.ChoiceChosen == 1 || t.ChoiceChosen == 2)
        {
            //I give in; End of this day
            var she = her == "her" ? "She" : "He";
            t.NewINput(new Queue<string>(new[]
            {
                she + " was charming.",
                "I never could refuse."
            }));
            t.SetActive(true);
            id += 1;
        }
        else if (t.ChoiceChosen == 3) //I decline!!! :OO
        {
            StartCoroutine(Ending4());
        }
    }

    /// <summary>
    /// Early ending: shows the closing lines after 1 s and sets id to the last entry, so the next
    /// event runs ID100END.
    /// </summary>
    IEnumerator Ending4()
    {
        t.NewINput(new Queue<string>(new[]
        {
            "Maybe a bit blunt,", "But there was something off about " + her + ";", "So I stopped anything from developing.",
            "Before it was too late.",
        }));
        yield return new WaitForSeconds(1);
        t.SetActive(true);
        id = scenes.Count - 1;
    }

    /// <summary>
    /// From a disabled glitch this call sets the lowest step (jitter 0.02); ID23 turns it off
    /// again.
    /// </summary>
    void ID22()
    {
        IncreaseGlitch();
        t.NewINput(new Queue<string>(new[]
        {
            "I feel so tired afterwards.",
            "It doesn't feel good anymore.", "But we still do it."
        }));
        t.ContinueInput();
        id += 1;
    }

    /// <summary>
    /// Back in the bedroom: stops the city loop, restarts the bloom pulse and fades Person in over
    /// 1.5 s. s is shown, City hidden and id advanced only when the fade completes.
    /// </summary>
    void ID23()
    {
        TurnOffGlitch();
        t.SetActive(false);
        StopCoroutine(current);
        current = StartCoroutine(personVfx());
        StartCoroutine(blinkk.wakingupto(true));
        Person.color = new Color(1, 1, 1, 0f);
        Person.gameObject.SetActive(true);
        s.OtherPerson(false);
        LeanTween.alpha(Person.rectTransform, 1, 1.5f).setEaseInOutCubic().setOnComplete(delegate
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Morning.",
            }));
            s.SetActive(true);
            City.gameObject.SetActive(false);
            id += 1;
        });
    }


    void ID24()
    {
        blinkk.switchimage(Expression.oh);
        s.NewINput(new Queue<string>(new[]
        {
            "I've been thinking..",
        }));
        s.ContinueInput();
        StartCoroutine(blinkk.blinking());
        id += 1;
    }

    void ID25()
    {
        blinkk.switchimage(Expression.normal);
        s.NewINput(new Queue<string>(new[]
        {
            "I'm ready to make a commitment to our relationship of repeated one night stands.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID26()
    {
        blinkk.switchimage(Expression.happy);
        s.NewINput(new Queue<string>(new[]
        {
            "Haha,","What about you?"
        }));
        StartCoroutine(blinkk.blinking());
        s.ContinueInput();
        id += 1;
    }

    void ID27()
    {
        s.SetActive(false);
        StartCoroutine(delayChoice("Me too!", "I don't know.", string.Empty));
    }

    /// <summary>
    /// From 35: choice 1 adds 13 and reaches ID33Awesome (48); choice 2 goes on to ID29Bad (36).
    /// </summary>
    void ID28()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Me too!",
                "I'm ready for this relationship to level up."
            }));
            id += 12;
        }
        else if (t.ChoiceChosen == 2)
        {
            blinkk.switchimage(Expression.normal);
            s.NewINput(new Queue<string>(new[]
            {
                "I don't know.",
                "Do you think this is bad for us?"
            }));
        }
        
        s.SetActive(true);
        
        
        StartCoroutine(blinkk.blinking());
        id += 1;
    }

    void ID29Bad()
    {
        s.OtherPerson();
        blinkk.switchimage(Expression.slant);
        s.NewINput(new Queue<string>(new[]
        {
            "What? Of course not..", "It makes you feel good; takes a ‘lil of the edge off,",
            "doesn't it?"
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID30Bad()
    {
        StartCoroutine(blinkk.blinking());
        s.SetActive(false);
        StartCoroutine(delayChoice("It's too much.", "Yeah.", string.Empty));
    }

    /// <summary>
    /// From 38: choice 2 adds 10 and joins ID33Awesome (48); choice 1 continues the darker branch
    /// at ID32VyBad.
    /// </summary>
    void ID31()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "It's too much. It's too frequent."
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Yeah. Nevermind."
            }));
            id += 9;
        }

        s.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// IncreaseGlitch applies its step first, then jitter is forced to 0.02, so whatever level was
    /// reached, a call with jitter still at 0.02 next steps to 0.069.
    /// </summary>
    void ID32VyBad()
    {
        IncreaseGlitch();
        analog.enabled = true;
        analog.scanLineJitter = 0.02f;
        s.OtherPerson();
        blinkk.switchimage(Expression.look);
        s.NewINput(new Queue<string>(new[]
        {
            "What? No.."
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID321VyBad()
    {
        StartCoroutine(blinkk.blinking());
        blinkk.switchimage(Expression.normal);
        s.NewINput(new Queue<string>(new[]
        {
            "What about we go for another round?", "Just forget it all.", "Forget these worries."
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID322VyBad()
    {
        s.SetActive(false);
        StartCoroutine(delayChoice("That sounds good.", "I can't.", string.Empty));
        StartCoroutine(blinkk.blinking());
    }

    /// <summary>
    /// From 42: choice 1 adds 6 and joins ID33Awesome (48); choice 2 goes on to ID3232VyBad (43).
    /// </summary>
    void ID323VyBad()
    {
        StartCoroutine(blinkk.blinking());
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Yeah, that sounds good."
            }));
            id += 5;
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "No, I don't want to.", "I.. can't."
            }));
        }

        s.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Sets jitter to 0.05 directly, so the IncreaseGlitch in ID3234VyBad's choice 2 jumps to the
    /// 0.1 level.
    /// </summary>
    void ID3232VyBad()
    {
        analog.scanLineJitter = 0.05f;
        analog.colorDrift = 0.01f;
        digital.enabled = true;
        digital.intensity = 0.01f;
        blinkk.switchimage(Expression.slant);
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
            "Then maybe we can just talk.", "We don't have to do anything.", "I just..",
            "Don't want to lose contact with you, is all.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID3233VyBad()
    {
        StartCoroutine(blinkk.blinking());
        s.SetActive(false);
        StartCoroutine(delayChoice("Alright.", "I can't give in.", string.Empty));
    }

    /// <summary>
    /// From 45: choice 1 turns the glitch off and adds 21, reaching ID48Ending1 (66). Choice 2
    /// moves audio to the drown snapshot, raises the glitch and continues to ID3235VyBad.
    /// </summary>
    void ID3234VyBad()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson();
            TurnOffGlitch();
            s.NewINput(new Queue<string>(new[]
            {
                "Alright.", "There's no harm in just keeping in touch.."
            }));
            id += 20;
        }
        else if (t.ChoiceChosen == 2)
        {
            drown.TransitionTo(1f);
            blinkk.switchimage(Expression.look);
            IncreaseGlitch();
            s.NewINput(new Queue<string>(new[]
            {
                "Why are you fighting instinct!?"
            }));
        }

        s.SetActive(true);
        id += 1;
    }

    void ID3235VyBad()
    {
        s.SetActive(false);
        StartCoroutine(delayChoice("I give in.", "I keep fighting.", string.Empty));
    }

    /// <summary>
    /// Choice 1 jumps to ID48Ending1 and runs it at once through nextScene instead of waiting for
    /// an event. Choice 2 restores the fadeup snapshot, narrates, and adds 20 to go from 47 to
    /// ID49AfterThatMorning (67).
    /// </summary>
    void ID3236VyBad()
    {
        blinkk.switchimage(Expression.leave);
        if (t.ChoiceChosen == 1)
        {
            // 0 is the field's default, so in that case the IndexOf lookup from Start is repeated.
            if (idending1 != 0)
            {
                id = idending1;
            }
            else
            {
                idending1 = scenes.IndexOf(ID48Ending1);
                id = idending1;
            }

            nextScene();
        }
        else if (t.ChoiceChosen == 2)
        {
            fadeup.TransitionTo(1f);
            t.NewINput(new Queue<string>(new[] {"I stood my ground.", "I feared what would happen if I didn't."}));
            t.SetActive(true);
            id += 20;
        }
    }


    /// <summary>
    /// Joined from ID28, ID31 and ID323VyBad; clears any glitch those paths raised.
    /// </summary>
    void ID33Awesome()
    {
        TurnOffGlitch();
        blinkk.switchimage(Expression.happy);
        s.OtherPerson(false);
        StartCoroutine(blinkk.blinking());
        s.NewINput(new Queue<string>(new[] {"Awesome!", "So.."}));
        s.ContinueInput();
        id += 1;
    }

    void ID335Awesome()
    {
        blinkk.switchimage(Expression.normal);
        s.NewINput(new Queue<string>(new[]
        {
            "There's a gap in my phone contacts that's just waiting to be filled.",
            "Want to fill it?",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID34()
    {
        StartCoroutine(blinkk.blinking());
        s.SetActive(false);
        StartCoroutine(delayChoice("Here's my number.", "No..", string.Empty));
    }

    /// <summary>
    /// ID35, ID36 and ID37 all branch on the answer given at ID34.
    /// </summary>
    void ID35()
    {
        StartCoroutine(blinkk.blinking());
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Yeah, here's my number.", "Call me.", "I'm open between 10 AM and 9 PM."
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "No, sorry;", "actually, I change my mind."
            }));
        }

        s.SetActive(true);
        id += 1;
    }

    void ID36()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            blinkk.switchimage(Expression.happy);
            s.NewINput(new Queue<string>(new[]
            {
                "What, no midnight shifts?"
            }));
            s.ContinueInput();
        }
        else if (t.ChoiceChosen == 2)
        {
            blinkk.switchimage(Expression.slant);
            s.NewINput(new Queue<string>(new[]
            {
                "..really?", "I thought we had a thing going on."
            }));
            s.ContinueInput();
        }

        id += 1;
    }

    /// <summary>
    /// From 53: choice 1 goes to ID38 (54); choice 2 adds 2 and goes to ID39 (55).
    /// </summary>
    void ID37()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson();
            s.NewINput(new Queue<string>(new[]
            {
                "A face like this requires work.", "Gotta get my beauty sleep on.",
            }));
            s.ContinueInput();
        }
        else if (t.ChoiceChosen == 2)
        {
            blinkk.switchimage(Expression.oh);
            IncreaseGlitch();
            s.NewINput(new Queue<string>(new[]
            {
                "I'm just.. ", "I'm going to miss you.", "I hope you miss me, too."
            }));
            s.ContinueInput();
            id += 1;
        }

        StartCoroutine(blinkk.blinking());
        id += 1;
    }

    /// <summary>
    /// Sets id straight to ID48Ending1 but, unlike ID3236VyBad, waits for the next event to run it.
    /// The narration appears once Person has faded out over 1 s.
    /// </summary>
    void ID38()
    {
        City.gameObject.SetActive(true);
        s.SetActive(false);
        t.NewINput(new Queue<string>(new[]
        {
            "As much as I've gotten tired of it all,", "I can't let go.",
            "It's a habit I'm not willing to break.", "...",
        }));

        if (idending1 != 0)
        {
            id = idending1;
        }
        else
        {
            idending1 = scenes.IndexOf(ID48Ending1);
            id = idending1;
        }


        LeanTween.alpha(Person.rectTransform, 0, 1f).setEaseInOutCubic().setOnComplete(
            delegate()
            {
                t.SetActive(true);
                Person.gameObject.SetActive(false);
            });
    }

    void ID39()
    {
        StartCoroutine(blinkk.blinking());
        s.SetActive(false);
        StartCoroutine(delayChoice("I'll miss you.", "We need to end this.", string.Empty));
    }

    /// <summary>
    /// Choice 2 sets the glitch by hand instead of through IncreaseGlitch, with jitter 0.06. The
    /// IncreaseGlitch in ID_41's choice 2 therefore takes the 0.04 branch and sets jitter to 0.1.
    /// </summary>
    void ID40()
    {
        s.OtherPerson(true);
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "I'll miss you.",
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            glitchEffect.enabled = true;
            glitchEffect.colorIntensity = 0.2f;
            glitchEffect.intensity = 0.092f;
            analog.enabled = true;
            analog.scanLineJitter = 0.06f;
            analog.colorDrift = 0.01f;
            digital.enabled = true;
            digital.intensity = 0.01f;
            s.NewINput(new Queue<string>(new[]
            {
                "We need to end this.",
            }));
        }

        s.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// From 57: choice 1 goes to ID42 (58); choice 2 adds 5 and reaches ID46ItsJustaNumber (62).
    /// </summary>
    void ID_41()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            TurnOffGlitch();
            blinkk.switchimage(Expression.happy);
            s.NewINput(new Queue<string>(new[]
            {
                "You will?"
            }));
            s.ContinueInput();
        }
        else if (t.ChoiceChosen == 2)
        {
            IncreaseGlitch();
            blinkk.switchimage(Expression.slant);
            s.NewINput(new Queue<string>(new[]
            {
                "Alright.."
            }));
            s.ContinueInput();
            id += 4;
        }
        StartCoroutine(blinkk.blinking());
        id += 1;
    }

    void ID42()
    {
        blinkk.switchimage(Expression.normal);
        s.NewINput(new Queue<string>(new[]
        {
            "So.. can we meet again?"
        }));
        s.ContinueInput();
        StartCoroutine(blinkk.blinking());
        id += 1;
    }

    void ID43()
    {
        s.SetActive(false);
        StartCoroutine(delayChoice("Yeah.", "No.", string.Empty));
    }

    /// <summary>
    /// From 60: choice 1 reaches ID_45 (61); choice 2 adds 2 and reaches ID46ItsJustaNumber (62).
    /// </summary>
    void ID44()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            StartCoroutine(blinkk.blinking());
            s.NewINput(new Queue<string>(new[]
            {
                "Yeah.", "Maybe that makes me weak, but I've changed my mind.", "Again."
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            StartCoroutine(blinkk.blinking());
            s.NewINput(new Queue<string>(new[]
            {
                "No. We can't anymore."
            }));
            id += 1;
        }

        s.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Adds 5 to go from 61 to ID48Ending1 (66).
    /// </summary>
    void ID_45()
    {
        s.OtherPerson();
        StartCoroutine(blinkk.blinking());
        s.NewINput(new Queue<string>(new[]
        {
            "You're not weak.", "You're just following your heart.",
        }));
        s.ContinueInput();
        id += 5;
    }

    void ID46ItsJustaNumber()
    {
        IncreaseGlitch();
        s.OtherPerson(false);
        blinkk.switchimage(Expression.look);
        StartCoroutine(blinkk.blinking());
        s.NewINput(new Queue<string>(new[]
        {
            "Have my number, at least.",  "It's just a number.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID465ItsJustaNumber()
    {
        s.SetActive(false);
        StartCoroutine(delayChoice("Okay.", "No.", string.Empty));
    }

    /// <summary>
    /// Choice 1 sets id to ID48Ending1; choice 2 moves on to ID47. s is shown in both cases.
    /// </summary>
    void ID466ItsJustaNumber()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            blinkk.switchimage(Expression.happy);
            s.NewINput(new Queue<string>(new[]
            {
                "Yay!", "Call me anytime."
            }));
                
            if (idending1 != 0)
            {
                id = idending1;
            }
            else
            {
                idending1 = scenes.IndexOf(ID48Ending1);
                id = idending1;
            }
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
        {
            "No. We can't anymore."
        }));
        id += 1;
        }
        s.SetActive(true);
    }

    /// <summary>
    /// Adds 2 in total, going from 65 past ID48Ending1 to ID49AfterThatMorning (67).
    /// </summary>
    void ID47()
    {
        blinkk.switchimage(Expression.leave);
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
            "..."
        }));
        s.ContinueInput();
        id += 1;
        IncreaseGlitch();
        id += 1;
    }

    /// <summary>
    /// Reached from ID3234VyBad, ID3236VyBad, ID38, ID_45 and ID466ItsJustaNumber; hides t and s
    /// and hands over to ending1.
    /// </summary>
    void ID48Ending1()
    {
        t.SetActive(false);
        s.SetActive(false);
        StartCoroutine(ending1());
    }

    /// <summary>
    /// After 1 s it moves audio to drown and starts the vignette ramp, which also stops current. It
    /// shows City, fades Person out, raises the glitch and turns grain on.
    /// </summary>
    IEnumerator ending1()
    {
        yield return new WaitForSeconds(1f);
        drown.TransitionTo(1f);
        StartCoroutine(vignetteVfx());
        City.gameObject.SetActive(true);
        var she = her == "her" ? "she" : "he";
        t.NewINput(new Queue<string>(new[]
        {
            "After that,", "everything began to remind me of " + her + ".",
            "If " + she + " wasn't there, I felt aimless, restless.", "..", "I forgot what I'd been doing - ",
            "My hopes, my ambitions - ", "before I met " + her + ".",
        }));
        LeanTween.alpha(Person.rectTransform, 0, 1f).setEaseInOutCubic().setOnComplete(
            delegate()
            {
                t.SetActive(true);
                Person.gameObject.SetActive(false);
            });
        IncreaseGlitch();
        postProfile.grain.enabled = true;
        // Jumps to ID77 (96), skipping the whole good-friend epilogue on this path.
        id = scenes.IndexOf(ID77);
    }

    /// <summary>
    /// Reached in list order from ID3236VyBad and ID47, and from ID82's choice 1, which sets id and
    /// then calls it directly.
    /// </summary>
    void ID49AfterThatMorning()
    {
        s.SetActive(false);
        fadeup.TransitionTo(1f);
        StartCoroutine(afterThatMorning());
    }

        /// <summary>
        /// Bloom flash: rises quadratically from 0 to 100 over 0.7 s, then falls back over 1.7 s
        /// and disables bloom. At 0.35 s, t = 0.25 and bloom is 25.
        /// </summary>
        IEnumerator Whiteout()
        {
            postProfile.bloom.enabled = true;
            var time = 0.7f;
            BloomModel.Settings b = postProfile.bloom.settings;
            for (float i = 0; i < time; i += Time.deltaTime)
        {
            float t = i / time;
            t *= t;
            b.bloom.intensity = Mathf.Lerp(0, 100f, t);
            postProfile.bloom.settings = b;
            yield return null;
        }

        for (float i = 0; i < time + 1; i += Time.deltaTime)
        {
            float t = i / (time + 1);
            t *= t;

            b.bloom.intensity = Mathf.Lerp(100, 0f, t);
            postProfile.bloom.settings = b;
            yield return null;
        }
        postProfile.bloom.enabled = false;
    }

    /// <summary>
    /// Stops current and flashes white. 0.5 s in, while the screen is bright, it switches to the
    /// empty face; 2 s after that it shows the narration and advances id.
    /// </summary>
    IEnumerator afterThatMorning()
    {
        t.SetActive(false);
        StopCoroutine(current);
        StartCoroutine(Whiteout());
        yield return new WaitForSeconds(0.5f);
        blinkk.switchimage(Expression.empty);
        var she = her == "her" ? "she" : "he";
        yield return new WaitForSeconds(2f);
        t.NewINput(new Queue<string>(new[]
        {
            "After that morning,", "I refused to think about " + her + ",", "and " + she + " just..", "Left.",
            "I never saw " + her + " again.",
        }));
        t.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Starts the city loop and fades Person out over 2 s; the text continues and id advances only
    /// when the fade completes.
    /// </summary>
    void ID50()
    {
        StopCoroutine(current);
        current = StartCoroutine(cityVFx());
        City.gameObject.SetActive(true);
        LeanTween.alpha(Person.rectTransform, 0, 2f).setEaseInOutCubic().setOnComplete(
            delegate()
            {
                t.NewINput(new Queue<string>(new[]
                {
                    "Every night it doesn't happen,", "I feel strange.", "As if I'm missing something,",
                    "a crucial part of myself."
                }));
                t.ContinueInput();
                Person.gameObject.SetActive(false);
                id += 1;
            });
    }

    void ID51()
    {
        TurnOffGlitch();
        t.NewINput(new Queue<string>(new[]
        {
            "But as time goes on, I forget.", "I don't mind as much.", "And my mind clears.",
        }));
        t.ContinueInput();
        id += 1;
    }


//epilogue :DD]]
    void ID52GoodFriend()
    {
        t.SetActive(false);
        StartCoroutine(fiftytwo());
    }

    /// <summary>
    /// Friend-scene entry: after 1 s it swaps current to FriendVfx, plays the transition clip and
    /// fades the Friend image's alpha from 0 to 1 over 2 s. Only on completion are the text, the
    /// happy face, the glitch reset and the t and s friend layouts applied, and id advanced.
    /// </summary>
    IEnumerator fiftytwo()
    {
        yield return new WaitForSeconds(1f);
            s.Friend = true;
            StopCoroutine(current);
            current = StartCoroutine(FriendVfx());
            sfx.PlayOneShot(tofriend);
            Friend.color = new Color(1, 1, 1, 0f);
            Friend.gameObject.SetActive(true);
            LeanTween.value(0f, 1f, 2f)
                .setEaseInOutCubic()
                .setOnUpdate(
                    delegate(float val)
                    {
                        Friend.color = new Color(1f,1f,1f, val);
                    }).setOnComplete(
                    delegate()
                    {
                        t.NewINput(new Queue<string>(new[]
                        {
                            "A good friend moved in with me yesterday."
                        }));
                        TurnOffGlitch();
                        friendblink.Happy();
                        t.SetActive(true);
                        City.gameObject.SetActive(false);
                        id += 1;
                        t.FriendColors();
                        s.FriendPosition();
                    });
    }

    void ID53()
    {
        t.SetActive(false);
        StartCoroutine(delayChoice("How've you been?", "Why the move?", "What you up to?"));
    }

    /// <summary>
    /// ID54, ID55 and ID56 all branch on the answer given at ID53.
    /// </summary>
    void ID54()
    {
        StartCoroutine(friendblink.blinking());
        s.OtherPerson(true);
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "So how've you been?"
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "I'm happy you're here,",
                "but why the sudden move?",
            }));
        }
        else if (t.ChoiceChosen == 3)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "So what are you up to these days?",
            }));
        }

        s.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// From 73: choice 2 adds 3 and reaches ID58 (76); choices 1 and 3 go to ID56 (74).
    /// </summary>
    void ID55()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Great.", "Normal.", "Bored, in fact.", "It'll be nice to have you around again."
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "I found a really good place to start my therapy practice;",
                "turns out, it's near your place.",
            }));
            id += 2;
        }
        else if (t.ChoiceChosen == 3)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Just been working on odd jobs here and there,",
                "While I try to get my therapy practice up and running.",
            }));
        }
        s.ContinueInput();
        id += 1;
    }

    /// <summary>
    /// From 74: choice 1 adds 2 and reaches ID58 (76); choice 3 asks about the odd jobs and goes on
    /// to ID57 (75).
    /// </summary>
    void ID56()
    {
        s.OtherPerson();
        StartCoroutine(friendblink.blinking());
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
               "You too."
            }));
            id += 1;
        }
        else if (t.ChoiceChosen == 2 || t.ChoiceChosen == 3)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Odd jobs?", "Where?",
            }));
        }

        s.ContinueInput();
        id += 1;
    }

    void ID57()
    {
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
           "Haha, here and there.", "Mostly there.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID58()
    {
        s.OtherPerson(false);
        StartCoroutine(friendblink.blinking());
        s.NewINput(new Queue<string>(new[]
        {
            "So what you up to?", "Haven't heard from you in a long time.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID59()
    {
        s.OtherPerson();
        var girl = her == "her" ? "girl" : "guy";
        s.NewINput(new Queue<string>(new[]
        {
            "Yeah, woops;", "I've just been busy with this " + girl + ".",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID60()
    {
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
            "Ooh, tell me more!", "Can I meet " + her+ "?",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID61()
    {
        StartCoroutine(friendblink.blinking());
        s.SetActive(false);
        StartCoroutine(delayChoice("Show her a picture", "Evade question", string.Empty));
    }

    /// <summary>
    /// From 80: choice 1 continues to ID625 (81); choice 2 adds 3 and reaches ID64 (83), skipping
    /// the reaction to the picture.
    /// </summary>
    void ID62()
    {
        s.OtherPerson();
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Here, uh - ", "let me show you.", "Need to find it on my phone..", "See this pic?",
                "Isn't it cute?"
            }));
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Well, we broke it off some time ago,", "so it doesn't matter now.",
            }));
            id += 2;
        }

        s.SetActive(true);
        id += 1;
    }

    void ID625()
    {
        friendblink.Scared();
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
            " There's -",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID63()
    {
        s.NewINput(new Queue<string>(new[]
        {
           "There's nothing there.", "It's only you.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID64()
    {
        s.OtherPerson(false);
        friendblink.Concern();
        s.NewINput(new Queue<string>(new[]
        {
         "Is everything fine?",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID65()
    {
        s.SetActive(false);
        StartCoroutine(id655());
    }

    IEnumerator id655()
    {
        yield return new WaitForSeconds(0.6f);
        t.NewINput(new Queue<string>(new[]
        {
            "I hate it when people worry for me.", "Sometimes, though,",
            "I wonder what might happen if I told the truth.",
        }));
        t.SetActive(true);
        id += 1;
    }

    void ID66()
    {
        t.SetActive(false);
        StartCoroutine(delayChoice("I'm good.", "I'm not sure.", string.Empty));
    }

    /// <summary>
    /// Choice 1 jumps to ID84Ending3 (103); choice 2 continues through the ID68Ending2 run.
    /// </summary>
    void ID67()
    {
        s.OtherPerson(true);
        if (t.ChoiceChosen == 1)
        {
            s.NewINput(new Queue<string>(new[]
            {
                "Yeah, I'm good.", "Everything's great.", "I..",
            }));
            id = scenes.IndexOf(ID84Ending3);
        }
        else if (t.ChoiceChosen == 2)
        {
            s.NewINput(new Queue<string>(new[]
            {
              "I'm not sure.", "Something's happened.",
            }));
            id += 1;
        }

        s.SetActive(true);
    }

    void ID68Ending2()
    {
        s.OtherPerson();
        StartCoroutine(friendblink.blinking());
        s.NewINput(new Queue<string>(new[]
        {
            "Hey, I'm here for you.", "I'm not going to leave again, if you need me.",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID69Ending2()
    {
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
            "Yeah..",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID70Ending2()
    {
        s.SetActive(false);
        StartCoroutine(ending21());
    }

    IEnumerator ending21()
    {
        yield return new WaitForSeconds(1);
        var girl = her == "her" ? "girl" : "guy";
        StartCoroutine(friendblink.blinking());
        t.NewINput(new Queue<string>(new[]
        {
            "Is everything fine?", "Who was that " + girl + "?"
        }));
        t.SetActive(true);
        id += 1;
    }

    void ID71Ending2()
    {
        t.SetActive(false);
        StartCoroutine(ending22());
    }

    IEnumerator ending22()
    {
        yield return new WaitForSeconds(1.3f);
        s.OtherPerson();
        StartCoroutine(friendblink.blinking());
        s.NewINput(new Queue<string>(new[]
        {
            "I care about you, you know?",
        }));
        s.SetActive(true);
        id += 1;
    }
    void ID72Ending2()
    {
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
          "Thanks..",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID73Ending2()
    {
        s.OtherPerson();
        s.NewINput(new Queue<string>(new[]
        {
           "Hey, you don't look so good -",
        }));
        s.ContinueInput();
        id += 1;
    }

    void ID74Ending2()
    {
        s.SetActive(false);
        StartCoroutine(ending23());
    }

    IEnumerator ending23()
    {
        yield return new WaitForSeconds(2);
        t.NewINput(new Queue<string>(new[]
        {
          "I try not to remember our time together..",  "Sometimes I remember vividly.", "And everything comes back. ",
        }));
        t.SetActive(true);
        id += 1;
    }
    
    void ID75Ending2()
    {
        t.SetActive(false);
        StartCoroutine(ending24());
    }

    /// <summary>
    /// Flashes white; 0.5 s in it moves audio to drown and swaps the Friend room for the bedroom.
    /// ID50 left Person at alpha 0 on the way here, so the alpha tween is what brings it back. The
    /// narration follows 2 s later.
    /// </summary>
    IEnumerator ending24()
    {
        StartCoroutine(Whiteout());
        yield return new WaitForSeconds(0.5f);
        drown.TransitionTo(0.5f);
        Person.gameObject.SetActive(true);
        if (Person.color.a != 1)
        { 
            LeanTween.alpha(Person.rectTransform, 1, 0.6f);
        }

        Friend.gameObject.SetActive(false);
        blinkk.Gempty2switch();
        t.NewINput(new Queue<string>(new[]
        {
            "Why am I here again?", "I'm tired once more;" , "sluggish, slow thoughts.", "..More tired than I've ever been before.",
        }));
        yield return new WaitForSeconds(2);
        t.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Brings the Friend room back over the bedroom with a 1 s colour fade and starts the vignette.
    /// On completion it hides Person and sets id to the last entry, so the next event runs
    /// ID100END.
    /// </summary>
    void ID76Ending2()
    {
        t.SetActive(false);
        Friend.color = new Color(1, 1, 1, 0f);
        sfx.PlayOneShot(tofriend);
        Friend.gameObject.SetActive(true);
        StartCoroutine(vignetteVfx());
        fadeup.TransitionTo(0.5f);
        friendblink.Hold();
        LeanTween.value(0f, 1f, 1f)
            .setEaseInOutCubic()
            .setOnUpdate(
                delegate(float val)
                {
                    Friend.color = new Color(1f, 1f,1f, val);
                }).setOnComplete(
                delegate()
                {
                    t.NewINput(new Queue<string>(new[]
                    {
                        "But I have my good friend here, now,", "to help me let the past go,",
                        "And prevent me from meeting up one last time.",
                    }));
                    id = scenes.Count - 1;
                    t.SetActive(true);
                    Person.gameObject.SetActive(false);
                });
    }
    
void ID77() // What a mess.
    {
        t.SetActive(false);
        StartCoroutine(whatAMess());
    }

    /// <summary>
    /// Fades the bedroom back in over 0.8 s with an empty face, hiding City on completion. The
    /// narration is queued at once and shown after 1.2 s.
    /// </summary>
    IEnumerator whatAMess()
    {
        var shell = her == "her" ? "she'll" : "he'll";
        var she = her == "her" ? "she" : "he";
        Person.color = new Color(1, 1, 1, 0f);
        blinkk.switchimage(Expression.empty);
        Person.gameObject.SetActive(true);
        LeanTween.alpha(Person.rectTransform, 1, 0.8f).setEaseInOutCubic().setOnComplete(
            delegate()
            {
                City.gameObject.SetActive(false);
            });
            
            t.NewINput(new Queue<string>(new[]
                {
                    "One day, I wake up feeling sluggish.", "Head pounding.",
                    "I've never felt like this before.", "I automatically turn to call " + her+ " -", "I know " + shell+ " make it better -", "or will " + she + " make it worse? -","of course not -",

                }));

        yield return new WaitForSeconds(1.2f);
        t.SetActive(true);
        id += 1;
    }

    /// <summary>
    /// Prompt whose answer is read by both ID79 and ID80.
    /// </summary>
    void ID78()
    {
        t.SetActive(false);
        StartCoroutine(delayChoice("call " + her, "don't call " + her, string.Empty));
    }

    /// <summary>
    /// Choice 1 shows the call line at once. Choice 2 removes the grain and vignette that ending1
    /// added, fades to the city, and advances id only when that fade completes.
    /// </summary>
    void ID79()
    {
        if (t.ChoiceChosen == 1)
        {
            s.OtherPerson(true);
            s.NewINput(new Queue<string>(new[]
            {
                "Hey, I need you, please come over -", 
            }));
            s.SetActive(true);
            id += 1;
        }
        else if (t.ChoiceChosen == 2)
        {
            postProfile.grain.enabled = false;
            postProfile.vignette.enabled = false;
            City.gameObject.SetActive(true);
            LeanTween.alpha(Person.rectTransform, 0, 1f).setEaseInOutCubic().setOnComplete(
                delegate()
                {
                    Person.gameObject.SetActive(false);
                    t.SetActive(true);
                id += 1;
                });
            t.NewINput(new Queue<string>(new[]
            {
                "In a sudden moment of clarity, I pause.","Take a breath.","Don't call " + her + ".",
            }));
        }

    }

   void ID80()
   {
       StartCoroutine(id801());
   }

   /// <summary>
   /// From 99: choice 1 adds 2 now and 1 at the end, reaching ID83YearsPass (102) with one more
   /// glitch step. Choice 2 waits 0.6 s, continues t and goes on to ID81 (100).
   /// </summary>
   IEnumerator id801()
   {
       if (t.ChoiceChosen == 1)
       {
           s.SetActive(false);
                    yield return new WaitForSeconds(0.6f);
           t.NewINput(new Queue<string>(new[]
           {
               "No, what? I don't need "+ her + ",", "I just want " + her + " to be here;", "why would -",
           }));
           t.SetActive(true);
           id += 2;
        IncreaseGlitch();
        }
       else if (t.ChoiceChosen == 2)
       {
        yield return new WaitForSeconds(0.6f);
        t.NewINput(new Queue<string>(new[]
           {
               "I don't know how I got through the day.", "But I did.", 
           }));
           t.ContinueInput();
       }
   id += 1;
   yield return null;
   }
    /// <summary>
    /// Starts a 4 s move to extremedrown before the last prompt.
    /// </summary>
    void ID81()
    {
        t.SetActive(false);
        extremedrown.TransitionTo(4f);
        StartCoroutine(delayChoice("I can't call " + her + " again.", "I'll call " + her + " tomorrow.", string.Empty));
    }

    /// <summary>
    /// Choice 1 sets id to ID49AfterThatMorning (67) and runs it at once, returning to the path
    /// that leads to the friend epilogue. Choice 2 starts yearspass and adds 1, but yearspass
    /// overwrites id with the last index after its 2 s wait.
    /// </summary>
    void ID82()
    {
        if (t.ChoiceChosen == 1)
        {
            id = scenes.IndexOf(ID49AfterThatMorning);
            ID49AfterThatMorning();
        }
        else if (t.ChoiceChosen == 2)
        {
            ID83YearsPass();
            id += 1;
        }
    }
    
    void ID83YearsPass()
    {
        StartCoroutine(yearspass());
    }

    void ID84Ending3()
    {
        s.SetActive(false);
        //she asks stuff and it happened. 
        t.NewINput(new Queue<string>(new[]
        {
          "I..",
        }));
        t.SetActive(true);
        id += 1;
    }

    void ID85ending3()
    {
        StartCoroutine(ending3());
    }

    /// <summary>
    /// Starts the vignette (which stops current), steps the glitch, turns grain on, sets the
    /// friend's happy face and moves to extremedrown. id points at ID100END before the 1.2 s wait
    /// and the ContinueInput call.
    /// </summary>
    IEnumerator ending3()
    {
        StartCoroutine(vignetteVfx());
        IncreaseGlitch();
        postProfile.grain.enabled = true;
        friendblink.Happy();
        extremedrown.TransitionTo(1f);
        
        t.NewINput(new Queue<string>(new[]
    {
          "She looks relieved.", "For a swift moment,", "I wish she had doubted my answer.","Because my compulsions might grow too big;",
          "Without help,", "It'll crush me and leave me failing,", "faceless in the crowd.",
        }));
        id = scenes.Count - 1;
        yield return new WaitForSeconds(1.2f);
        t.ContinueInput();
    }

    /// <summary>
    /// Steps the glitch up and turns grain on. It switches to the city only if City is not already
    /// active, and after 2 s shows the closing lines with id at the last entry.
    /// </summary>
    IEnumerator yearspass()
    {
        t.SetActive(false);
        IncreaseGlitch();
        postProfile.grain.enabled = true;
        if (!City.isActiveAndEnabled)
        {
            City.gameObject.SetActive(true);
            LeanTween.alpha(Person.rectTransform, 0, 1f).setEaseInOutCubic().setOnComplete(
                delegate()
                {
                    Person.gameObject.SetActive(false);
                });
        }

        var her2 = her == "her" ? "Her" : "Him";
        t.NewINput(new Queue<string>(new[]
        {
          "..", "Years pass.","I can't remember much.", "I can't remember my friends, my family;",
            "They'll talk, but I won't listen;", "All I remember is..", her2 + ".",
        }));
        yield return new WaitForSeconds(2f);
        t.SetActive(true);
        id = scenes.Count - 1;
    }

    /// <summary>
    /// One-shot vignette ramp from 0 to 0.46 over 1 s, smoothstep-eased and advanced per frame. It
    /// stops current first, so starting it ends whatever loop was running. At 0.5 s, t is 0.5 and
    /// intensity is 0.23.
    /// </summary>
    public IEnumerator vignetteVfx()
    {
        StopCoroutine(current);
        postProfile.vignette.enabled = true;
        var time = 1f;
        yield return null;
        VignetteModel.Settings vignette = postProfile.vignette.settings;
        for (float i = 0; i < time; i += Time.deltaTime)
        {
            float t = i / time;
            t = t * t * (3.0f - 2.0f * t);
            vignette.intensity = Mathf.Lerp(0, 0.46f, t);
            postProfile.vignette.settings = vignette;
            yield return null;
        }
    }
    /// <summary>
    /// Last entry; it never moves id. It moves audio to drown and fades the ending panel in over 2
    /// s on scaled time, so a pause holds the fade. On completion it stops current, switches off
    /// the grain, bloom, vignette and grading models and the glitch, and hides the City and Friend
    /// images.
    /// </summary>
    void ID100END()
    {
        drown.TransitionTo(1f);
        ending.alpha = 0;
        ending.gameObject.SetActive(true);
        LeanTween.value(0f, 1f, 2f)
            .setEaseInQuad()
            .setOnUpdate(
                delegate(float val)
                {
                    ending.alpha =val;
                }).setOnComplete(
                delegate()
                {
                    //Credits :3
                    
                    StopCoroutine(current);
                    postProfile.grain.enabled = false;
                    postProfile.bloom.enabled = false;
                    postProfile.vignette.enabled = false;
                    postProfile.colorGrading.enabled = false;
                    TurnOffGlitch();
                    Friend.gameObject.SetActive(false);
                    City.gameObject.SetActive(false);
                });
    }

    #endregion
}
