// Stand-in for the Unity engine's UI: texts, images, sliders and dropdowns, with the change event
// that the scene wires to the scripts. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        readonly List<Action<T0>> listeners = new List<Action<T0>>();

        public void AddListener(Action<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg)
        {
            foreach (Action<T0> call in listeners.ToArray())
            {
                call(arg);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour { }

    /// <summary>Keeps value within 0..maxValue and tells its listeners when it changes.</summary>
    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// The minimum is fixed at 0; Unity's Slider has a settable minValue.
        /// </summary>
        float current;
        float max = 1;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Math.Clamp(value, 0, max);
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke(current);
                }
            }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = current;
            }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        int current;
        public readonly UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public int value
        {
            get { return current; }
            set
            {
                // Any int is taken; Unity's Dropdown clamps the value to its option range.
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(current);
                }
            }
        }
    }
}
