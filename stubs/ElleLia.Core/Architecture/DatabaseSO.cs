// Stand-in for the studio framework's database asset: a list of elements looked up by ID.
using UnityEngine;

namespace ElleLia.Core.Architecture
{
    /// <summary>
    /// Asset holding elements of one kind, found by their ID.
    /// </summary>
    public abstract class DatabaseSO<T> : ScriptableObject where T : DatabaseElementSO
    {
        [SerializeField]
        protected T[] _elements;

        /// <summary>
        /// Returns the element with the given ID, or null (logging an error when required).
        /// </summary>
        public T GetElementByID(uint p_id, bool p_required = true)
        {
            if (_elements != null)
            {
                foreach (T l_element in _elements)
                {
                    if (l_element != null && l_element.ElementID.Value == p_id)
                    {
                        return l_element;
                    }
                }
            }

            if (p_required)
            {
                Debug.LogError($"Element {p_id} not found in database \"{name}\"!");
            }

            return null;
        }
    }
}
