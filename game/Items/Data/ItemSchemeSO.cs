using System;
using ElleLia.Core.Architecture;
using ElleLia.Core.Architecture.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Durability settings of an item scheme.
    /// </summary>
    [Serializable]
    public class DurabilityData
    {
        public bool HasDurability;
        public float MaxDurability = 100f;
        public DurabilityType DurabilityType;
    }

    /// <summary>
    /// Perishing settings: after <see cref="PerishTime"/> seconds a stack turns into <see cref="PerishedScheme"/>.
    /// </summary>
    [Serializable]
    public class PerishData
    {
        public ItemSchemeSO PerishedScheme;
        public float PerishTime;

        public bool Perishes => PerishedScheme != null;
    }

    /// <summary>
    /// Definition of one kind of item; creates its instances.
    /// </summary>
    [CreateAssetMenu(menuName = "Configs/Items/Item Scheme")]
    public class ItemSchemeSO : DatabaseElementSO
    {
        [SerializeField] private ItemData _data = null;
        [SerializeField] private DurabilityData _durability = null;
        [SerializeField] private bool _usable = false;
        [SerializeField] private UsableData _usableData = null;
        [SerializeField] private PerishData _perish = null;

        public ItemData Data => _data;
        public DurabilityData Durability => _durability;
        public bool Usable => _usable;
        public UsableData UsableData => _usableData;
        public PerishData Perish => _perish;

        /// <summary>
        /// Creates an item of the given variant; it keeps p_guid when it parses, else gets a new GUID.
        /// </summary>
        public Item CreateEntityInstance(ISceneContainer p_scene, uint p_variant, string p_guid = "")
        {
            Guid l_guid = Guid.TryParse(p_guid, out Guid l_parsed) ? l_parsed : Guid.NewGuid();
            UlongID l_id = new UlongID((ulong)p_variant << 32 | ElementID.Value);

            if (_usable)
            {
                return new UsableItem(this, l_id, l_guid);
            }

            if (_durability.HasDurability)
            {
                return new DurableItem(this, l_id, l_guid);
            }

            return new Item(this, l_id, l_guid);
        }
    }
}
