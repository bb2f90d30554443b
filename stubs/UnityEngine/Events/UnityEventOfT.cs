// Stand-in for the engine's UnityEvent<T0>: a list of runtime listeners taking one argument.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>
    /// One-argument event with runtime listeners.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> p_call) => _listeners.Add(p_call);
        public void RemoveListener(UnityAction<T0> p_call) => _listeners.Remove(p_call);

        public void Invoke(T0 p_arg0)
        {
            foreach (UnityAction<T0> l_listener in _listeners.ToArray())
            {
                l_listener(p_arg0);
            }
        }
    }
}
