using System;
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Presentation
{
    /// <summary>
    /// Editor data of an item list panel.
    /// </summary>
    [Serializable]
    public class ItemListUIData
    {
        /// <summary>
        /// Prefab holding an ItemSlot component.
        /// </summary>
        public GameObject SlotPrefab;
        public ItemTab[] Tabs;
        public DragOptions DragOptions;
    }
}
