using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Common values of an item scheme.
    /// </summary>
    [Serializable]
    public class ItemData
    {
        [SerializeField] private LocalizedString _name = null;

        public float Weight;
        public int Value;
        public Sprite Icon;
        public bool CanBeStacked;
        public ItemCategorySO Category;
        public bool BoundToPlayer;

        /// <summary>
        /// The item's name in the selected locale.
        /// </summary>
        public string Name => _name.GetLocalizedString();
    }
}
