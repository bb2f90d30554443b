// Stand-in for the core framework's statistic interface.
using System;
using ElleLia.Core.Statistics.Data;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// A statistic with a base value and additive modifiers.
    /// </summary>
    public interface IStatistic
    {
        /// <summary>
        /// The base value, plus the modifiers when <paramref name="p_withModifiers"/>; not below 0 when <paramref name="p_clamped"/>.
        /// </summary>
        float GetValue(bool p_withModifiers = false, bool p_clamped = false);
        void SetBaseValue(float p_value);
        void AddModifier(StatisticModifier p_modifier);
        void RemoveModifier(StatisticModifier p_modifier);

        /// <summary>
        /// Raised when the base value or the modifiers change.
        /// </summary>
        event Action ValueUpdate;
    }
}
