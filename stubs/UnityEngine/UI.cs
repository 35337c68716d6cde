// A stand-in for the Unity engine: the UI components and the event system.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Nothing here invokes onClick on a pointer click, so listeners run only when code calls
        /// Invoke; Unity's Button invokes them when it is clicked while interactable.
        /// </summary>
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
        }
    }

    public class Scrollbar : Behaviour
    {
        float current;
        public ScrollEvent onValueChanged = new ScrollEvent();
        public float value
        {
            get { return current; }
            set { value = Mathf.Clamp01(value); if (value == current) return; current = value; onValueChanged.Invoke(value); }
        }

        public class ScrollEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) => listeners.Add(call);
            public void Invoke(float v) { foreach (var call in listeners.ToArray()) call(v); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        // the stand-in does no UI hit testing
        public bool IsPointerOverGameObject() => false;
    }
}
