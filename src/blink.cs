/*
 * Shows a character's face on a UI Image and plays one blink over it each time the component is
 * enabled. switchimage, Gempty2switch and the wakingupto coroutine set poses. blinking picks its
 * frames from the current sprite's asset name, then restores the sprite it started from.
 * switchimage raises switched, and blinking checks it after every wait and quits without
 * restoring, so a pose chosen mid-blink is kept.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class blink : MonoBehaviour
{
    public Image Person;

    //Sprites
    public Sprite GEmpty;
    public Sprite GEmpty2;
    [Header("Girl Sprites")]
    public Sprite Ghappy;
    public Sprite Gleave;
    public Sprite Glook;
    public Sprite Gnormal;
    public Sprite Go0;
    public Sprite Gslant;
    public Sprite Gsleep;

    [Header("Normal")]
    public Sprite normalhalf;
    [Header("Normal")]
    public Sprite normalsleep;
    [Header("Happy")]
    public Sprite GHblink;
    [Header("Look")]
    public Sprite lookhalf;
    public Sprite lookblink;
    [Header(":O")]
    public Sprite ohalf;
    public Sprite oblink;

    /// <summary>
    /// Only switchimage sets it, so a blink running during Gempty2switch or wakingupto still ends
    /// by restoring its saved sprite.
    /// </summary>
    private bool switched = false;

    public void Gempty2switch()
    {
        Person.sprite = GEmpty2;
    }
    
    private void OnEnable()
    {
        // blinking runs its frames once and does not loop, so this gives one blink per enable.
        StartCoroutine(blinking());
    }

    public void switchimage(Expression e)
    {
        // Set before the sprite changes, and an Expression with no case still sets it while
        // leaving the sprite unchanged.
        switched = true;

        switch (e)
        {
            case Expression.leave:
                Person.sprite = Gleave;
                break;
            case Expression.empty:
                Person.sprite = GEmpty;
                break;
            case Expression.happy:
                Person.sprite = Ghappy;
                break;
            case Expression.look:
                Person.sprite = Glook;
                break;
            case Expression.normal:
                Person.sprite = Gnormal;
                break;
            case Expression.oh:
                Person.sprite = Go0;
                break;
            case Expression.slant:
                Person.sprite = Gslant;
                break;
            case Expression.sleep:
                Person.sprite = Gsleep;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sleep pose for 0.5s, then the half-open normal frame for 1s, then Gnormal if normal is true
    /// or Ghappy if false: 1.5s before the final pose.
    /// </summary>
    public IEnumerator wakingupto(bool normal)
    {
        Sprite current = normal ? Gnormal : Ghappy;
        Person.sprite = Gsleep;

        yield return new WaitForSeconds(.5f);

        Person.sprite = normalhalf;

        yield return new WaitForSeconds(1);

        Person.sprite = current;


        yield return null;
    }

    public IEnumerator blinking()
    {
        // Drops a flag left from an earlier switch, so only switches made during this blink abort
        // it.
        if (switched)
        {
            switched = false;
        }

        Sprite current = Person.sprite;

        // Matches on sprite asset names, covering both G and G2 variants; a name with no case
        // leaves the sprite as it is.
        switch (Person.sprite.name)
        {
            case "Gnormal":
            case "G2normal":

                Person.sprite = normalhalf;

                yield return new WaitForSeconds(0.1f);

                // A switch during the wait means another pose now owns the Image, so the blink
                // resets the flag and stops without putting back current.
                if (switched)
                {
                    switched = false;
                    yield break;
                }

                Person.sprite = normalsleep;

                yield return new WaitForSeconds(0.3f);

                if (switched)
                {
                    switched = false;
                    yield break;
                }

                Person.sprite = current;
                break;

            case "Ghappy":
            case "G2happy":

                // Happy has one closed frame held 0.2s, while the look and oh cases below use a
                // half frame for 0.2s and a closed one for 0.4s.
                Person.sprite = GHblink;

                yield return new WaitForSeconds(0.2f);

                if (switched)
                {
                    switched = false;
                    yield break;
                }

                Person.sprite = current;
                break;

            case "Gslant":
            case "G2slant":
            case "Glook":
            case "G2look":
                Person.sprite = lookhalf;

                yield return new WaitForSeconds(0.2f);

                if (switched)
                {
                    switched = false;
                    yield break;
                }

                Person.sprite = lookblink;

                yield return new WaitForSeconds(0.4f);

                if (switched)
                {
                    switched = false;
                    yield break;
                }


                Person.sprite = current;
                break;

            case "G2o":
            case "Go":
                Person.sprite = ohalf;

                yield return new WaitForSeconds(0.2f);

                if (switched)
                {
                    switched = false;
                    yield break;
                }

                Person.sprite = oblink;

                yield return new WaitForSeconds(0.4f);

                if (switched)
                {
                    switched = false;
                    yield break;
                }

                Person.sprite = current;
                break;
            default:
                break;
        }
    }
}
