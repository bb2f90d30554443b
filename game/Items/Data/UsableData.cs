using System;
using ElleLia.Core.Statistics.Data;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// What using an item costs: the whole item, part of its durability, a cooldown, or nothing.
    /// </summary>
    public enum UsageType
    {
        Subtract,
        Durability,
        Cooldown,
        Passive
    }

    /// <summary>
    /// Usage settings of a usable item scheme.
    /// </summary>
    [Serializable]
    public class UsableData
    {
        public UsageType UsageType;
        /// <summary>
        /// Fraction (0..1) of durability taken per use; null for none.
        /// </summary>
        public float? DurabilityTakenPerUse;
        /// <summary>
        /// Seconds before the item can be used again; null for none.
        /// </summary>
        public float? Cooldown;
        /// <summary>
        /// Item given back once this one is used up (e.g. an empty bottle).
        /// </summary>
        public ItemSchemeSO UsedOutItem;
        /// <summary>
        /// Exhaustible statistics of the user restored by one use.
        /// </summary>
        public ExStatModifiersReference[] RestoredStatistics;
    }
}
