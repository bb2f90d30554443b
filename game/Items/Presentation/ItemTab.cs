using ElleLia.VF.Items.Data;
using UnityEngine;
using UnityEngine.Localization.Components;

namespace ElleLia.VF.Items.Presentation
{
    /// <summary>
    /// A tab of an item list: its name and the categories it shows (none: all).
    /// </summary>
    public class ItemTab : MonoBehaviour
    {
        [SerializeField] private LocalizeStringEvent _localizeStringEvent = null;
        [SerializeField] private ItemCategorySO[] _categories = null;

        public LocalizeStringEvent LocalizeStringEvent => _localizeStringEvent;
        public ItemCategorySO[] Categories => _categories;
    }
}
