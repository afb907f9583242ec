// Stand-in for Unity's UI (UnityEngine.UI Text, Image, Button, Slider; RectTransform) and
// UnityEngine.Events. Nothing is drawn: the host's `show` prints what is on.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 anchorMin, anchorMax = new Vector2(1, 1);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    /// <summary>The value stays between minValue and maxValue.</summary>
    public class Slider : Selectable
    {
        float min, max = 1f, current;
        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        /// <summary>
        /// Setting the value here raises no event, unlike Unity's Slider, which invokes
        /// onValueChanged when its value changes.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, min, max); } }
    }
}
