// Stand-in for the Unity engine (not Unity's code): UI parts, events and the event system. Nothing is
// drawn; the host reads these parts and presses their buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value) { foreach (var l in listeners.ToArray()) l(value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
        public Color color = Color.white;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>A control whose value change fires onValueChanged.</summary>
    public class ValueControl<T> : Selectable
    {
        T current;
        public UnityEvent<T> onValueChanged = new UnityEvent<T>();

        public T value
        {
            get => current;
            set { if (Equals(current, value)) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : ValueControl<float> { }

    public class Dropdown : ValueControl<int> { }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        /// <summary>Set by the host: whether the pointer is over a UI element.</summary>
        public static bool PointerOverUI;
        public static EventSystem current => Engine.Find<EventSystem>().FirstOrDefault();
        public bool IsPointerOverGameObject() => PointerOverUI;
    }
}
