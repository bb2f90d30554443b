/*
 * Serializable inventory settings: an optional category whitelist and the items the inventory
 * starts with. IsCategoryAllowed admits any category while the whitelist is off, and otherwise
 * only categories listed in it.
 */
using System;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Data
{
    [Serializable]
    public class InventoryObjectData
    {
        [SerializeField] private bool _restrictCategories;
        [SerializeField] private ItemCategorySO[] _categories;
        [SerializeField] private InspectorItems _startingItems;

        public bool RestrictCategories => _restrictCategories;
        public ItemCategorySO[] Categories => _categories;
        public InspectorItems StartingItems => _startingItems;

        /// <summary>
        /// Turning the restriction off, or passing null categories, keeps the previous array, so
        /// switching the restriction back on later reuses the old whitelist.
        /// </summary>
        public void SetRestrictedCategories(bool p_restrict, params ItemCategorySO[] p_categories)
        {
            _restrictCategories = p_restrict;
            if (p_restrict && p_categories != null)
            {
                _categories = p_categories;
            }
        }

        /// <summary>
        /// The search is linear, and it matches by the same object instance. With the restriction
        /// on and an empty array, every category is refused.
        /// </summary>
        public bool IsCategoryAllowed(ItemCategorySO p_category)
        {
            if (!_restrictCategories)
            {
                return true;
            }
            
            for (int i = 0; i < _categories.Length; i++)
            {
                if (p_category == _categories[i])
                {
                    return true;
                }
            }

            return false;
        }
    }
}
