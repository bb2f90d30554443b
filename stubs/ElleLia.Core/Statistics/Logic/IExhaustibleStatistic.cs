// Stand-in for the core framework's exhaustible statistic interface.
using System;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// A statistic whose value is spent and restored between 0 and a maximum.
    /// </summary>
    public interface IExhaustibleStatistic
    {
        UintID ID { get; }
        float Value { get; }
        float MaxValue { get; }

        /// <summary>
        /// Adds to the value, clamped to 0..MaxValue.
        /// </summary>
        void AddValue(float p_value);

        event Action ValueUpdate;
    }
}
