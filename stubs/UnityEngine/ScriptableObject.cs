// Stand-in for the engine's ScriptableObject: a data asset created in code, with its serialized fields filled.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        /// <summary>
        /// Creates the asset and fills its null serialized fields (ScriptableObject and GameObject fields stay null).
        /// </summary>
        public static ScriptableObject CreateInstance(Type p_type)
        {
            var l_instance = (ScriptableObject)Activator.CreateInstance(p_type, true);
            l_instance.name = p_type.Name;
            SerializedFields.Fill(l_instance, null);
            return l_instance;
        }
    }
}
