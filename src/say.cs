using UnityEngine;
using TMPro;

/// <summary>
/// The speech box; its side of the screen and its colour show who speaks.
/// </summary>
public class say : textbox
{
    public event mananager.actions sayover;
    public bool Girl; // the other one is her, or him
    public bool Friend; // from the friend's room on, the other one is the friend

    public Color playerColour = Color.white;
    public Color girlColour = new Color(1f, 0.7f, 0.8f, 1f);
    public Color guyColour = new Color(0.6f, 0.8f, 1f, 1f);
    public Color friendColour = new Color(1f, 0.9f, 0.5f, 1f);
    public TextAlignmentOptions otherSide = TextAlignmentOptions.Right;

    bool player = true; // the player speaks first

    public void OtherPerson()
    {
        player = !player;
    }

    public void OtherPerson(bool player)
    {
        this.player = player;
    }

    /// <summary>
    /// The friend stands in the middle of the room.
    /// </summary>
    public void FriendPosition()
    {
        otherSide = TextAlignmentOptions.Center;
    }

    protected override void Speaker()
    {
        text.alignment = player ? TextAlignmentOptions.Left : otherSide;
        colour = player ? playerColour : Friend ? friendColour : Girl ? girlColour : guyColour;
    }

    protected override void over()
    {
        sayover();
    }
}
