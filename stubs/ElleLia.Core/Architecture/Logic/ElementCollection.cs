// Stand-in for the studio framework's element storage shared by the project, scene and object containers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.Core.Architecture.Logic
{
    /// <summary>
    /// Elements of one container, in the order they were added.
    /// </summary>
    internal class ElementCollection
    {
        private readonly List<object> _elements = new List<object>();

        public int Count => _elements.Count;

        public void Add(object p_element)
        {
            _elements.Add(p_element);
        }

        /// <summary>
        /// First element that is a <typeparamref name="T"/>; null (with an error when required) if none.
        /// </summary>
        public T Get<T>(bool p_required, string p_ownerName) where T : class
        {
            foreach (object l_element in _elements)
            {
                if (l_element is T l_found)
                {
                    return l_found;
                }
            }

            if (p_required)
            {
                Debug.LogError($"No element of type {typeof(T).Name} in {p_ownerName}!");
            }

            return null;
        }

        public IEnumerable<T> GetAll<T>() where T : class
        {
            return _elements.OfType<T>().ToArray();
        }

        /// <summary>
        /// Runs the action on every element (from index <paramref name="p_from"/>) that is a <typeparamref name="T"/>,
        /// over a snapshot so elements may be added meanwhile.
        /// </summary>
        public void ForEach<T>(Action<T> p_action, int p_from = 0) where T : class
        {
            object[] l_snapshot = _elements.ToArray();

            for (int i = p_from; i < l_snapshot.Length; i++)
            {
                if (l_snapshot[i] is T l_element)
                {
                    p_action(l_element);
                }
            }
        }
    }
}
