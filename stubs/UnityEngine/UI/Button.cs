// Stand-in for the engine's UI Button: a click event the host invokes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// UI button.
    /// </summary>
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>
        /// Event fired on a click.
        /// </summary>
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }
}
