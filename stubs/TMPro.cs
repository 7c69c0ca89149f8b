// Stands in for TextMeshPro's UI text (TMPro), with only the members that the game calls.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center, Right }

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = string.Empty;
        public Color faceColor = Color.white;
        public TextAlignmentOptions alignment = TextAlignmentOptions.Center;
    }
}
