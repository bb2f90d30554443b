// Stand-in for the engine's serialization and the editor's inspector: fills and sets serialized fields.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Serialized fields (public or [SerializeField]) as the engine sees them.
    /// </summary>
    public static class SerializedFields
    {
        private const BindingFlags FIELD_FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private const int MAX_DEPTH = 10;

        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly List<Type> _filling = new List<Type>();
        private static int _depth;

        /// <summary>
        /// Sets a named field of the object or its base types, as the editor would.
        /// </summary>
        public static void Set(object p_target, string p_fieldName, object p_value) => Find(p_target, p_fieldName).SetValue(p_target, p_value);

        public static T Get<T>(object p_target, string p_fieldName) => (T)Find(p_target, p_fieldName).GetValue(p_target);

        /// <summary>
        /// Fills null serialized fields: [Serializable] classes get instances, arrays and Lists get empty ones,
        /// GameObject/Component fields of a component get a new child object named after the field
        /// (not for a component type already being filled, which would never end).
        /// </summary>
        internal static void Fill(object p_target, GameObject p_owner)
        {
            if (_depth >= MAX_DEPTH)
            {
                return;
            }
            _depth++;
            _filling.Add(p_target.GetType());
            try
            {
                foreach (FieldInfo l_field in GetSerializedFields(p_target.GetType()))
                {
                    if (l_field.GetValue(p_target) == null)
                    {
                        object l_value = CreateValue(l_field, p_owner);
                        if (l_value != null)
                        {
                            l_field.SetValue(p_target, l_value);
                        }
                    }
                }
            }
            finally
            {
                _depth--;
                _filling.RemoveAt(_filling.Count - 1);
            }
        }

        internal static FieldInfo[] GetSerializedFields(Type p_type)
        {
            if (_fields.TryGetValue(p_type, out FieldInfo[] l_cached))
            {
                return l_cached;
            }
            var l_result = new List<FieldInfo>();
            for (Type l_type = p_type; l_type != null && l_type != typeof(object); l_type = l_type.BaseType)
            {
                foreach (FieldInfo l_field in l_type.GetFields(FIELD_FLAGS))
                {
                    if ((l_field.IsPublic || l_field.IsDefined(typeof(SerializeField), false)) && !l_field.IsInitOnly
                        && !l_field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        l_result.Add(l_field);
                    }
                }
            }
            return _fields[p_type] = l_result.ToArray();
        }

        /// <summary>
        /// A class the engine serializes inline: [Serializable], not an engine object, not a delegate or a System type.
        /// </summary>
        internal static bool IsPlainSerializable(Type p_type)
        {
            return p_type.IsClass && !p_type.IsAbstract && !typeof(Object).IsAssignableFrom(p_type) && !typeof(Delegate).IsAssignableFrom(p_type)
                && p_type.IsDefined(typeof(SerializableAttribute), false) && !(p_type.Namespace ?? "").StartsWith("System")
                && p_type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        private static object CreateValue(FieldInfo p_field, GameObject p_owner)
        {
            Type l_type = p_field.FieldType;
            if (l_type.IsArray)
            {
                return Array.CreateInstance(l_type.GetElementType(), 0);
            }
            if (l_type.IsGenericType && l_type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(l_type);
            }
            if (l_type == typeof(GameObject) || typeof(Component).IsAssignableFrom(l_type))
            {
                if (p_owner == null || l_type.IsAbstract || _filling.Exists(l_filling => l_type.IsAssignableFrom(l_filling)))
                {
                    return null;
                }
                var l_child = new GameObject(p_field.Name.TrimStart('_'));
                l_child.transform.SetParent(p_owner.transform);
                return l_type == typeof(GameObject) ? l_child : l_type == typeof(Transform) ? l_child.transform : l_child.AddComponent(l_type);
            }
            if (IsPlainSerializable(l_type))
            {
                object l_instance = Activator.CreateInstance(l_type, true);
                Fill(l_instance, p_owner);
                return l_instance;
            }
            return null;
        }

        private static FieldInfo Find(object p_target, string p_fieldName)
        {
            for (Type l_type = p_target.GetType(); l_type != null; l_type = l_type.BaseType)
            {
                FieldInfo l_field = l_type.GetField(p_fieldName, FIELD_FLAGS);
                if (l_field != null)
                {
                    return l_field;
                }
            }
            throw new ArgumentException($"{p_target.GetType().Name} has no field \"{p_fieldName}\"");
        }
    }
}
