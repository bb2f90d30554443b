// Stand-in for the engine's UnityEvent: a list of runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// Parameterless event with runtime listeners.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction p_call) => _listeners.Add(p_call);
        public void RemoveListener(UnityAction p_call) => _listeners.Remove(p_call);

        public void Invoke()
        {
            foreach (UnityAction l_listener in _listeners.ToArray())
            {
                l_listener();
            }
        }
    }
}
