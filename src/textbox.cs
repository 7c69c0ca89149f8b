using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// What think and say share: a box that fades in and out and types its lines one by one.
/// </summary>
public abstract class textbox : MonoBehaviour
{
    public CanvasGroup box;
    public TextMeshProUGUI text;
    public Color colour = Color.white;

    Queue<string> lines = new Queue<string>();
    protected bool shown;
    // Keys stay locked while a line types, and after the last one until new lines start.
    protected bool DontDoAnything = true;
    int fade;

    public void NewINput(Queue<string> what)
    {
        lines = what;
    }

    /// <summary>
    /// Fades in and shows what comes next, or fades out; a hidden or hiding box takes no key.
    /// </summary>
    public void SetActive(bool show)
    {
        shown = show;
        // Only the latest fade moves the alpha, so a box shown again while hiding stays shown.
        int f = ++fade;
        LeanTween.value(box.alpha, show ? 1 : 0, 0.3f).setEaseInOutQuad().setOnUpdate((float val) =>
        {
            if (f == fade) box.alpha = val;
        });
        if (show) Show();
    }

    protected virtual void Show()
    {
        ContinueInput();
    }

    /// <summary>
    /// Types the next line; past the last one the box tells that it is over.
    /// </summary>
    public void ContinueInput()
    {
        if (lines.Count > 0)
        {
            StartCoroutine(Type(lines.Dequeue()));
        }
        else
        {
            DontDoAnything = true;
            over();
        }
    }

    protected abstract void over();

    // Who speaks, for each line.
    protected virtual void Speaker()
    {
    }

    void Update()
    {
        // Cancel is left to the pause menu.
        if (shown && !DontDoAnything && Input.anyKeyDown && !Input.GetButtonDown("Cancel"))
        {
            ContinueInput();
        }
    }

    /// <summary>
    /// One character per 0.02 s, as the title types its own; keys unlock once it is typed.
    /// </summary>
    IEnumerator Type(string what)
    {
        DontDoAnything = true;
        Speaker();
        text.text = string.Empty;
        WaitForSeconds wait = new WaitForSeconds(0.02f);
        yield return null;
        LeanTween.value(0, 1, 0.2f).setEaseInCubic().setOnUpdate((float val) => { text.faceColor = new Color(colour.r, colour.g, colour.b, val); });
        for (int i = 1; i <= what.Length; i++)
        {
            text.text = what.Substring(0, i);
            yield return wait;
        }
        DontDoAnything = false;
    }
}
