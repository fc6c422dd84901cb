// Stand-in for Unity's UI (UnityEngine.UI) and its events: the values, with Unity's clamping;
// a button's onClick runs when the host taps it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Calls every listener; an exception is reported as Unity's console would and the rest still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (Exception ex)
                {
                    Engine.Report(ex);
                }
            }
        }

        /// <summary>An instantiated button gets its own list of listeners.</summary>
        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners.AddRange(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        float fill = 1f;
        public Sprite sprite;

        public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0f, 1f); } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }

    public class Slider : Selectable
    {
        float min, max = 1f, current;

        public float minValue { get { return min; } set { min = value; Clamp(current); } }

        public float maxValue { get { return max; } set { max = value; Clamp(current); } }

        public float value { get { return current; } set { Clamp(value); } }

        void Clamp(float v) => current = Math.Clamp(v, min, Math.Max(min, max));
    }
}
