// Stand-in for the studio framework's UI element: a named group of widgets found by name.
using System.Collections.Generic;
using UnityEngine;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// A part of a panel holding named widgets; a widget is made the first time its name is asked for.
    /// </summary>
    public class UiElement
    {
        private readonly Dictionary<string, GameObject> _references = new Dictionary<string, GameObject>();
        private GameObject _root;

        public UiElement(string p_name = "UiElement")
        {
            Name = p_name;
        }

        public string Name { get; }

        /// <summary>
        /// The widget named <paramref name="p_name"/>: a child GameObject holding a <typeparamref name="T"/>.
        /// </summary>
        public T GetReference<T>(string p_name) where T : Component
        {
            if (!_references.TryGetValue(p_name, out GameObject l_widget))
            {
                _root ??= new GameObject(Name);
                l_widget = new GameObject(p_name);
                l_widget.transform.SetParent(_root.transform);
                _references.Add(p_name, l_widget);
            }

            return l_widget.GetComponent<T>() ?? l_widget.AddComponent<T>();
        }
    }
}
