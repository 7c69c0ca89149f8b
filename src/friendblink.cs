/*
 * Animates a friend character's face on a UI Image. Concern, Happy and Scared each start blinking2
 * with a target pose, which plays blink frames chosen by the sprite shown now and then settles on
 * the target, while Hold sets its pose at once. blinking waits, blinks the current happy or
 * concern pose and restores it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class friendblink : MonoBehaviour
{
    public Image Person;

    //Sprites
    [Header("Friend Sprites")]
    public Sprite FConcern;
    public Sprite Fhappy;
    public Sprite Fhold;
    public Sprite Fscared;

    [Header("Friend Blink")]
    public Sprite FChalf;
    public Sprite FCblink;
    public Sprite FHhalf;
    public Sprite FHblink;



    public void Concern()
    {
        StartCoroutine(blinking2(FConcern));
    }

    public void Happy()
    {
        StartCoroutine(blinking2(Fhappy));
    }

    public void Hold()
    {
        Person.sprite = Fhold;
    }

    public void Scared()
    {
        StartCoroutine(blinking2(Fscared));
    }

    public IEnumerator blinking()
    {
        // One WaitForSeconds instance is reused for every 0.3s pause, so a full happy or concern
        // blink lasts 0.9s including the first wait.
        WaitForSeconds half = new WaitForSeconds(.3f);

        yield return half;

        // Saved before the frames so the pose shown at the start is put back; a sprite with any
        // other name passes through unchanged.
        Sprite current = Person.sprite;

        switch (Person.sprite.name)
        {
            case "Fhappy":
                Person.sprite = FHhalf;

                yield return half;

                Person.sprite = FHblink;

                yield return half;

                Person.sprite = current;
                break;
            case "Fconcern":
                Person.sprite = FChalf;

                yield return half;

                Person.sprite = FCblink;

                yield return half;

                Person.sprite = current;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits 0.4s, shows two frames for 0.4s and 0.2s, then the target: 1s in all. A pose with no
    /// blink frames, such as Fhold, goes straight to the target after the wait. Calls are never
    /// cancelled, so overlapping ones interleave.
    /// </summary>
    public IEnumerator blinking2(Sprite current)
    {
        WaitForSeconds half = new WaitForSeconds(.4f);

        yield return half;

        // Frames are chosen from the pose being left, not from the target, so Happy called while
        // Fconcern is shown plays the concern frames before ending on Fhappy.
        switch (Person.sprite.name)
        {
            case "Fhappy":
                Person.sprite = FHhalf;

                yield return half;

                Person.sprite = FHblink;
                yield return new WaitForSeconds(.2f);

                Person.sprite = current;
                break;
            case "Fconcern":
                Person.sprite = FChalf;

                yield return half;

                Person.sprite = FCblink;
                yield return new WaitForSeconds(.2f);

                Person.sprite = current;
                break;
            case "Fscared":
                // The scared pose plays the concern frames in reverse order, closed first and
                // half-open second.
                Person.sprite = FCblink;

                yield return half;

                Person.sprite = FChalf;
                yield return new WaitForSeconds(.2f);

                Person.sprite = current;
                break;
            default:
                Person.sprite = current;
                break;
        }
    }
}
