// Stands in for Unity's UI package (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems),
// with only the members that the game calls.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)gameObject.transform;
    }

    public class Button : MonoBehaviour
    {
        // The focused button, as the event system keeps it.
        internal static Button selected;
        public UnityEvent onClick = new UnityEvent();

        public void Select() => selected = this;
        public void OnSelect(BaseEventData eventData) => selected = this;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
}
