// Stand-in for the engine's instantiation: copies serialized fields and whole GameObject trees.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Deep-clones objects the way Instantiate does.
    /// </summary>
    internal static class ObjectCloner
    {
        public static Object Clone(Object p_original)
        {
            var l_map = new Dictionary<Object, Object>();
            GameObject l_root = p_original as GameObject ?? (p_original as Component)?.gameObject;
            if (l_root == null)
            {
                var l_copy = (Object)Activator.CreateInstance(p_original.GetType(), true);
                l_copy.name = p_original.name + "(Clone)";
                CopyFields(p_original, l_copy, l_map);
                return l_copy;
            }

            GameObject l_clone = CloneTree(l_root, null, l_map);
            l_clone.name = l_root.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> l_pair in l_map)
            {
                if (l_pair.Key is Component && !(l_pair.Key is Transform))
                {
                    CopyFields(l_pair.Key, l_pair.Value, l_map);
                }
            }
            return l_map[p_original];
        }

        private static GameObject CloneTree(GameObject p_source, Transform p_parent, Dictionary<Object, Object> p_map)
        {
            var l_clone = new GameObject(p_source.name) { tag = p_source.tag };
            l_clone.SetActive(p_source.activeSelf);
            Transform l_transform = l_clone.transform;
            l_transform.position = p_source.transform.position;
            l_transform.localScale = p_source.transform.localScale;
            l_transform.localEulerAngles = p_source.transform.localEulerAngles;
            l_transform.SetParent(p_parent);
            p_map[p_source] = l_clone;
            p_map[p_source.transform] = l_transform;

            foreach (Component l_component in p_source.Components)
            {
                if (l_component is Transform)
                {
                    continue;
                }
                // The copies get no Awake or OnEnable call here, whereas Unity's Instantiate sends
                // Awake to the new components.
                var l_copy = (Component)Activator.CreateInstance(l_component.GetType(), true);
                l_clone.Attach(l_copy);
                p_map[l_component] = l_copy;
            }
            foreach (Transform l_child in p_source.transform.Children.ToArray())
            {
                CloneTree(l_child.gameObject, l_transform, p_map);
            }
            return l_clone;
        }

        private static void CopyFields(object p_source, object p_target, Dictionary<Object, Object> p_map)
        {
            foreach (System.Reflection.FieldInfo l_field in SerializedFields.GetSerializedFields(p_source.GetType()))
            {
                l_field.SetValue(p_target, CopyValue(l_field.GetValue(p_source), p_map));
            }
        }

        /// <summary>
        /// Re-points objects inside the clone, deep-copies arrays, Lists and [Serializable] classes, shares the rest.
        /// </summary>
        private static object CopyValue(object p_value, Dictionary<Object, Object> p_map)
        {
            switch (p_value)
            {
                case null:
                    return null;
                case Object l_object:
                    return p_map.TryGetValue(l_object, out Object l_mapped) ? l_mapped : l_object;
                case Array l_array:
                    var l_newArray = (Array)l_array.Clone();
                    for (int l_i = 0; l_i < l_array.Length; l_i++)
                    {
                        l_newArray.SetValue(CopyValue(l_array.GetValue(l_i), p_map), l_i);
                    }
                    return l_newArray;
            }

            Type l_type = p_value.GetType();
            if (l_type.IsGenericType && l_type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l_list = (IList)Activator.CreateInstance(l_type);
                foreach (object l_item in (IList)p_value)
                {
                    l_list.Add(CopyValue(l_item, p_map));
                }
                return l_list;
            }
            if (SerializedFields.IsPlainSerializable(l_type))
            {
                object l_copy = Activator.CreateInstance(l_type, true);
                CopyFields(p_value, l_copy, p_map);
                return l_copy;
            }
            // Values of types Unity does not serialize, such as a Dictionary in a public field,
            // end up shared by reference with the original here, whereas a Unity clone keeps its
            // own initial value.
            return p_value;
        }
    }
}
