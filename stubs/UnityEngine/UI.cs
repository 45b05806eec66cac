// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems); not Unity.
// Controls keep their values and invoke their events; nothing is laid out or drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }

        internal UnityEvent CopyTo(UnityEvent copy)
        {
            // The copy takes every listener, including those added with AddListener; Unity's
            // Instantiate carries over only persistent listeners set in the Inspector, not ones
            // added at run time.
            copy.calls = new List<UnityAction>(calls);
            return copy;
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }

        internal E CopyTo<E>(E copy) where E : UnityEvent<T0>
        {
            // As in the non-generic CopyTo, listeners added at run time are copied too, unlike
            // Unity's Instantiate.
            copy.calls = new List<UnityAction<T0>>(calls);
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventHandle { Unused, Used }

    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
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
    }

    public class Selectable : UIBehaviour
    {
    }

    // Host presses a button with button.onClick.Invoke().
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override void OnCloned()
        {
            base.OnCloned();
            onClick = (ButtonClickedEvent)onClick.CopyTo(new ButtonClickedEvent());
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        public float minValue, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        // Setting clamps to minValue..maxValue and invokes onValueChanged when the value changes.
        public float value
        {
            get => Mathf.Clamp(current, minValue, maxValue);
            set
            {
                float old = this.value;
                current = Mathf.Clamp(value, minValue, maxValue);
                if (current != old)
                {
                    onValueChanged.Invoke(current);
                }
            }
        }

        public float normalizedValue => maxValue == minValue ? 0f : (value - minValue) / (maxValue - minValue);

        internal override void OnCloned()
        {
            base.OnCloned();
            onValueChanged = onValueChanged.CopyTo(new SliderEvent());
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            onValueChanged = onValueChanged.CopyTo(new ToggleEvent());
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChange = new OnChangeEvent();
        string current = "";

        // Setting text (the host typing) invokes onValueChange when it changes.
        public string text
        {
            get => current;
            set
            {
                value = value ?? "";
                if (current != value)
                {
                    current = value;
                    onValueChange.Invoke(value);
                }
            }
        }

        internal override void OnCloned()
        {
            base.OnCloned();
            onValueChange = onValueChange.CopyTo(new OnChangeEvent());
        }
    }
}
