using System;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Item of a scheme with durability; starts at full durability.
    /// </summary>
    public class DurableItem : Item, IDurableItem
    {
        private bool _destroyed;

        /// <summary>
        /// Current durability; set directly only when loading.
        /// </summary>
        public float Durability { get; internal set; }
        public float MaxDurability => Scheme.Durability.MaxDurability;
        public DurabilityType DurabilityType => Scheme.Durability.DurabilityType;

        public event Action<IDurableItem> OnDestroy;
        public event Action<IDurableItem> OnDurabilityTaken;

        public DurableItem(ItemSchemeSO p_scheme, UlongID p_id, Guid p_guid) : base(p_scheme, p_id, p_guid)
        {
            Durability = MaxDurability;
        }

        /// <summary>
        /// Lowers the durability (not below 0); the first time it reaches 0 the item is destroyed.
        /// </summary>
        public void TakeDurability(float p_amount)
        {
            Durability = Math.Max(0f, Durability - p_amount);
            OnDurabilityTaken?.Invoke(this);

            if (Durability <= 0f && !_destroyed)
            {
                _destroyed = true;
                OnDestroy?.Invoke(this);
            }
        }

        public override float GetDurabilityPercentage() =>
            MaxDurability > 0f ? Durability / MaxDurability * 100f : 0f;
    }
}
