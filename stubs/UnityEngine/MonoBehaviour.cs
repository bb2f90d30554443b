// Stand-in for the engine's MonoBehaviour: a script component whose message methods are found by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of script components; the engine calls their Update and OnDestroy messages.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls a parameterless message method (any access, declared on the type or a base type) if there is one.
        /// </summary>
        internal void CallMessage(string p_method)
        {
            Type l_type = GetType();
            if (!_messages.TryGetValue((l_type, p_method), out MethodInfo l_method))
            {
                for (Type l_t = l_type; l_method == null && l_t != typeof(MonoBehaviour); l_t = l_t.BaseType)
                {
                    l_method = l_t.GetMethod(p_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                        null, Type.EmptyTypes, null);
                }
                _messages[(l_type, p_method)] = l_method;
            }
            l_method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
