// Stand-in for the engine's UI Slider: a clamped value that reports changes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// UI slider between minValue and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        [SerializeField] private float _value;

        public float minValue = 0f;
        public float maxValue = 1f;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>
        /// Clamped to the range; setting a different value fires onValueChanged.
        /// </summary>
        public float value
        {
            get => _value;
            set
            {
                float l_value = Mathf.Clamp(value, minValue, maxValue);
                if (l_value != _value)
                {
                    _value = l_value;
                    onValueChanged.Invoke(_value);
                }
            }
        }

        /// <summary>
        /// Event fired with the new value.
        /// </summary>
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }
}
