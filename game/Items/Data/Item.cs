using System;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// One item instance made from a scheme.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Variant in the high 32 bits, the scheme's element ID in the low ones.
        /// </summary>
        public UlongID ID { get; }
        public Guid GUID { get; }
        public ItemSchemeSO Scheme { get; }

        /// <summary>
        /// A bounded item cannot be removed from its inventory.
        /// </summary>
        public bool Bounded { get; set; }

        public string Name => Scheme.Data.Name;
        public float Weight => Scheme.Data.Weight;
        public Sprite Icon => Scheme.Data.Icon;
        public bool CanBeStacked => Scheme.Data.CanBeStacked;
        public ItemCategorySO ItemCategory => Scheme.Data.Category;
        public bool BoundToPlayer => Scheme.Data.BoundToPlayer;

        public Item(ItemSchemeSO p_scheme, UlongID p_id, Guid p_guid)
        {
            Scheme = p_scheme;
            ID = p_id;
            GUID = p_guid;
        }

        public int GetValue() => Scheme.Data.Value;

        /// <summary>
        /// Remaining durability in percent (0..100); 100 for items without durability.
        /// </summary>
        public virtual float GetDurabilityPercentage() => 100f;
    }
}
