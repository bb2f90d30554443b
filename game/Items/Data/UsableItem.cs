using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Data;
using ElleLia.Core.Statistics.Logic;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Item that can be used; restores its user's statistics.
    /// </summary>
    public class UsableItem : Item
    {
        private float _usageValue = 1f;

        public UsableData UsableData => Scheme.UsableData;

        /// <summary>
        /// 0..1; 0 blocks use. For usage type Durability it is the remaining durability, for
        /// Cooldown 0 while cooling down.
        /// </summary>
        public float UsageValue
        {
            get => _usageValue;
            set
            {
                if (_usageValue == value)
                {
                    return;
                }
                _usageValue = value;
                OnUsableValueChanged?.Invoke();
            }
        }

        public bool HasDurability => UsableData.UsageType == UsageType.Durability;
        public float UsableDurabilityPercentage => UsageValue * 100f;

        public event Action OnUsableValueChanged;

        public UsableItem(ItemSchemeSO p_scheme, UlongID p_id, Guid p_guid) : base(p_scheme, p_id, p_guid)
        {
        }

        /// <summary>
        /// Restores the user's exhaustible statistics listed in the scheme. Returns true when every
        /// listed statistic exists on the user.
        /// </summary>
        public bool Use(IObjectContainer p_user)
        {
            ExStatModifiersReference[] l_restored = UsableData.RestoredStatistics;
            if (l_restored == null || l_restored.Length == 0)
            {
                return true;
            }

            IStatisticsObjectManager l_statistics = p_user.GetElement<IStatisticsObjectManager>(false);
            bool l_allApplied = true;
            foreach (ExStatModifiersReference l_reference in l_restored)
            {
                IExhaustibleStatistic l_statistic = l_statistics?.GetExhaustibleStatistic(l_reference.ExStatID);
                if (l_statistic == null)
                {
                    l_allApplied = false;
                    continue;
                }
                l_statistic.AddValue(l_reference.ValueToAdd);
            }
            return l_allApplied;
        }
    }
}
