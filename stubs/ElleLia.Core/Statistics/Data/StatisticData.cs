// Stand-in for the core framework's serialized statistic entries of the statistics installer.
using System;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// A statistic set in the inspector: its ID and base value.
    /// </summary>
    [Serializable]
    public class StatisticData
    {
        public uint ID;
        public float BaseValue;
    }

    /// <summary>
    /// An exhaustible statistic set in the inspector: its ID, maximum and starting value.
    /// </summary>
    [Serializable]
    public class ExhaustibleStatisticData
    {
        public uint ID;
        public float MaxValue;
        public float Value;
    }
}
