// Stand-in for the core framework's statistic modifier: an additive value.
using System;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// An additive modifier of a statistic; added and removed by instance.
    /// </summary>
    [Serializable]
    public class StatisticModifier
    {
        public float Value;
    }
}
