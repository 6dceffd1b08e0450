// Stand-in for Unity's UI components (Image, Text, Slider, Button) and UnityEvent. They draw
// nothing; they keep the values that a person would see.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Behaviour {
        public string text = "";
    }

    public class Slider : Behaviour {
        public float minValue;
        public float maxValue = 1f;
        float current;

        // Kept within minValue..maxValue.
        public float value {
            get { return current; }
            // Setting minValue or maxValue here leaves value unclamped, unlike Unity, which clamps
            // it again; this stub also raises no onValueChanged.
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }

    public class Button : Behaviour {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.Events {

    public delegate void UnityAction();

    public class UnityEvent {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            listeners.Add(call);
        }

        public void Invoke() {
            foreach (UnityAction call in listeners.ToArray()) {
                call();
            }
        }
    }
}
