// Stand-in for the Unity engine: the UI components and events the scripts use.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color = Color.white;
    }

    public class Button : Component
    {
        public bool interactable = true;

        public UnityEvent onClick = new UnityEvent();

        // A player's click: it reaches the listeners only while the button is active and interactable.
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !interactable)
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }
    }

    public class InputField : Component
    {
        private string value = "";

        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>
        /// Nothing in this stub fires onEndEdit, while Unity fires it when the user ends editing or
        /// the field loses focus.
        /// </summary>
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();

        // A change of text fires onValueChanged, as typing does.
        public string text
        {
            get { return value; }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
