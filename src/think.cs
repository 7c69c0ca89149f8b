using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The narration box; it also shows the choices.
/// </summary>
public class think : textbox
{
    public event mananager.actions thinkover;
    public Button[] choices;
    public Color friendColour = new Color(0.8f, 0.9f, 1f, 1f); // the friend room's
    public int ChoiceChosen;
    string[] pending; // choices that show the next time the box shows

    /// <summary>
    /// An empty third choice leaves its button out.
    /// </summary>
    public void Choices(string c1, string c2, string c3)
    {
        pending = new[] { c1, c2, c3 };
    }

    protected override void Show()
    {
        for (int i = 0; i < choices.Length; i++)
        {
            choices[i].gameObject.SetActive(pending != null && pending[i] != string.Empty);
        }

        if (pending == null)
        {
            base.Show();
            return;
        }

        // While choices show, keys do nothing.
        DontDoAnything = true;
        text.text = string.Empty;
        for (int i = 0; i < choices.Length; i++)
        {
            choices[i].GetComponent<TextMeshProUGUI>().text = pending[i];
        }
        pending = null;
    }

    public void Choice(int n)
    {
        // Guards against a second click while the box fades out.
        if (shown)
        {
            ChoiceChosen = n;
            SetActive(false);
            thinkover();
        }
    }

    public void FriendColors()
    {
        colour = friendColour;
        text.faceColor = colour;
        foreach (Button b in choices)
        {
            b.GetComponent<TextMeshProUGUI>().faceColor = colour;
        }
    }

    protected override void over()
    {
        thinkover();
    }
}
