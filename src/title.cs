/*
 * Runs a title sequence driven by key presses: Awake types the opening line, and each key press in
 * Update advances one stage, fading the text out and typing the next line until a her/him prompt
 * and its buttons fade in. DontDoAnything blocks input and is cleared only when Iwoke finishes
 * typing, so keys pressed during fades or typing are ignored. Her and Him store the choice on
 * manan, fade everything out, call manan.Starting and destroy this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Audio;

public enum Expression
{
    happy,sleep,normal,oh,slant,look,leave,empty
}

public class title : MonoBehaviour
{
    public TextMeshProUGUI text;
    public GameObject author;
    public CanvasGroup this_;
    public CanvasGroup buttonsherhim;
    public mananager manan;
    bool start;
    bool dotdot;
    bool herhim;
    public AudioMixerSnapshot fadedown;
    bool DontDoAnything;
    public AudioClip herhimsfx;
    public AudioClip continuefx;
    /// <summary>
    /// Set by whichever of Her or Him runs first, so a second click during the 1.2 second fade-out
    /// is ignored.
    /// </summary>
    bool chosen;

    private void Awake()
    {
        DontDoAnything = true;
        StartCoroutine(Iwoke("I woke up next to you again."));
    }
    // Update is called once per frame
    void Update()
    {
        // Cancel is excluded so it cannot advance the sequence.
        if (!DontDoAnything && Input.anyKeyDown && !Input.GetButtonDown("Cancel"))
        {
            DontDoAnything = true;
            //first screen
            if (!start)
            {
                start = true;
                manan.sfx.PlayOneShot(continuefx);
                LeanTween.value(1, 0, 0.8f).setEaseInCubic().setOnUpdate((float val) => { this_.alpha = val; }).setOnComplete(() =>
                {
                    // The text is cleared and made transparent before the group returns to full
                    // alpha, so the next line types in from empty without the old one flashing
                    // back.
                    text.faceColor = new Color(1f, 1f, 1f, 0f);
                    text.text = string.Empty;
                    author.SetActive(false);
                    this_.alpha = 1;
                    StartCoroutine(Iwoke("I woke up.."));
                });                
            }

            //it become "I woke up.."
            else if (!dotdot)
            {
                manan.sfx.PlayOneShot(continuefx);
                dotdot = true;
                LeanTween.value(1, 0, 0.3f).setEaseInCubic().setOnUpdate((float val) => { text.faceColor = new Color(1f,1f,1f, val); }).setOnComplete(()=>
                {
                    text.faceColor = new Color(1f, 1f, 1f, 0f);
                    StartCoroutine(Iwoke("..."));
                });
            }

            //when "I woke up next to..."
            else if (!herhim)
            {
                manan.sfx.PlayOneShot(continuefx);
                herhim = true;
                LeanTween.value(1, 0, 0.3f).setEaseInCubic().setOnUpdate((float val) => { text.faceColor = new Color(1, 1, 1, val); }).setOnComplete(() =>
                {
                    text.faceColor = new Color(1, 1, 1, 0);
                    // No later stage calls Iwoke, so DontDoAnything stays true and further key
                    // presses are ignored; only the Her and Him buttons move on from here.
                    text.text = "I woke up next to      or      ?";
                    buttonsherhim.alpha = 0;
                    buttonsherhim.gameObject.SetActive(true);
                    LeanTween.value(0, 1, 1).setEaseInQuad().setOnUpdate((float val) => 
                    {
                        // The tween keeps running even if this object is disabled or destroyed,
                        // for example by a choice made before the fade-in finishes, so the writes
                        // are skipped then.
                        if (isActiveAndEnabled)
                        {
                            text.faceColor = new Color(1f, 1f, 1f, val);
                            buttonsherhim.alpha = val;
                        }    
                    });
                }); 
            }
        }
    }

    public void Her()
    {
        if (!chosen)
        {
            chosen = true;
            manan.sfx.PlayOneShot(herhimsfx);
            manan.her = "her";
            fadedown.TransitionTo(0.6f);
            LeanTween.value(1, 0, 1.2f).setEaseInOutQuad().setOnUpdate((float val) => 
            {
                buttonsherhim.alpha = val;
                text.faceColor = new Color(1f, 1f, 1f, val);
            }).setOnComplete(() =>
            {
                manan.Starting();
                Destroy(gameObject);
            });
        }
    }
    public void Him()
    {
        if (!chosen)
        {
            chosen = true;
            manan.sfx.PlayOneShot(herhimsfx);
            manan.her = "him";
            fadedown.TransitionTo(0.6f);
            LeanTween.value(1, 0, 1.2f).setEaseInOutQuad().setOnUpdate((float val) =>
            {
                buttonsherhim.alpha = val;
                text.faceColor = new Color(1f, 1f, 1f, val);
            }).setOnComplete(() =>
            {
                manan.Starting();
                Destroy(gameObject);
            });
        }
    }

    IEnumerator Iwoke(string what)
    {
        // One cached wait of 0.02 seconds per character, so the 28-character opening line takes at
        // least 0.56 seconds to type.
        WaitForSeconds wait = new WaitForSeconds(0.02f);
        yield return null;
        LeanTween.value(0, 1, 0.2f).setEaseInCubic().setOnUpdate((float val) => { text.faceColor = new Color(1, 1, 1, val); });
        for (int i = 1; i <= what.Length; i++)
        {
            text.text = what.Substring(0, i);
            yield return wait;
        }
        DontDoAnything = false;
    }
}
