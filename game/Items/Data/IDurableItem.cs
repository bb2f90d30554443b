using System;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// How an item loses durability.
    /// </summary>
    public enum DurabilityType
    {
        None,
        OnUse,
        OverTime
    }

    /// <summary>
    /// An item that wears out and is destroyed at zero durability.
    /// </summary>
    public interface IDurableItem
    {
        float Durability { get; }
        float MaxDurability { get; }
        DurabilityType DurabilityType { get; }

        /// <summary>
        /// Raised once, when the durability reaches 0.
        /// </summary>
        event Action<IDurableItem> OnDestroy;
        event Action<IDurableItem> OnDurabilityTaken;

        void TakeDurability(float p_amount);
        float GetDurabilityPercentage();
    }
}
