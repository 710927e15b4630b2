// Stand-in for Unity's UI module (UnityEngine.UI) and its events (UnityEngine.Events), written from
// the game's calls: the components hold what the game sets, and a click or a pick is an Invoke of
// the event that the scene joined to it. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>
        /// Calls the listeners present when it starts; one may change the list meanwhile.
        /// </summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        string value = string.Empty;

        /// <summary>
        /// Counts the times the text is set, so a start can tell a text set again.
        /// </summary>
        public int version { get; private set; }

        public string text
        {
            get => value;
            set
            {
                this.value = value;
                version++;
            }
        }

        public Color color = Color.black;
        public int fontSize = 40;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
        public bool horizontal = true;
    }

    public class Dropdown : Component
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        int selected;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public Text captionText;

        /// <summary>
        /// Setting another option fires onValueChanged, as a pick does.
        /// </summary>
        public int value
        {
            get => selected;
            set
            {
                if (selected == value)
                    return;
                selected = value;
                RefreshShownValue();
                onValueChanged.Invoke(value);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null && selected < options.Count)
                captionText.text = options[selected].text;
        }
    }
}
