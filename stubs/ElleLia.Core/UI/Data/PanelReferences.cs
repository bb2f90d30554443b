// Stand-in for the studio framework's panel references: the UI elements of one panel by index.
using System.Collections.Generic;

namespace ElleLia.Core.UI.Data
{
    /// <summary>
    /// The UI elements of a panel.
    /// </summary>
    public class PanelReferences
    {
        public UiElementList PanelElements { get; } = new UiElementList();
    }

    /// <summary>
    /// UI elements by index; an element is made the first time its index is used.
    /// </summary>
    public class UiElementList
    {
        private readonly Dictionary<int, UiElement> _elements = new Dictionary<int, UiElement>();

        public UiElement this[int p_index]
        {
            get
            {
                if (!_elements.TryGetValue(p_index, out UiElement l_element))
                {
                    l_element = new UiElement($"Element {p_index}");
                    _elements.Add(p_index, l_element);
                }

                return l_element;
            }
        }
    }
}
