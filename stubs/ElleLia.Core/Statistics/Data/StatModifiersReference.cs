// Stand-in for the core framework's statistic modifiers reference: modifiers for one statistic.
using System;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// Modifiers applied to the statistic with <see cref="StatID"/>.
    /// </summary>
    [Serializable]
    public class StatModifiersReference
    {
        public UintID StatID;
        public StatisticModifier[] Modifiers = Array.Empty<StatisticModifier>();
    }
}
