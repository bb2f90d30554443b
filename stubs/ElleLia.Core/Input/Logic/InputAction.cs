// Stand-in for the studio framework's input action: the host performs it as the input system would.
using System;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// An input action; <see cref="Perform"/> raises <see cref="OnPerformed"/> unless its gate says no.
    /// </summary>
    public class InputAction
    {
        private readonly Func<bool> _canPerform;

        public InputAction() { }

        /// <summary>
        /// An action performed only while <paramref name="p_canPerform"/> returns true.
        /// </summary>
        internal InputAction(Func<bool> p_canPerform)
        {
            _canPerform = p_canPerform;
        }

        public event Action OnPerformed;

        public void Perform()
        {
            if (_canPerform != null && !_canPerform())
            {
                return;
            }

            OnPerformed?.Invoke();
        }
    }
}
