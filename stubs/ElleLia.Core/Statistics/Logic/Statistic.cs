// Stand-in for the core framework's statistic: a base value and additive modifiers.
using System;
using System.Collections.Generic;
using ElleLia.Core.Statistics.Data;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// A statistic with a base value and additive modifiers.
    /// </summary>
    public class Statistic : IStatistic
    {
        private readonly List<StatisticModifier> _modifiers = new List<StatisticModifier>();
        private float _baseValue;

        public Statistic(float p_baseValue)
        {
            _baseValue = p_baseValue;
        }

        public event Action ValueUpdate;

        public float GetValue(bool p_withModifiers = false, bool p_clamped = false)
        {
            float l_value = _baseValue;
            if (p_withModifiers)
            {
                foreach (StatisticModifier l_modifier in _modifiers)
                {
                    l_value += l_modifier.Value;
                }
            }

            return p_clamped ? Math.Max(0f, l_value) : l_value;
        }

        public void SetBaseValue(float p_value)
        {
            _baseValue = p_value;
            ValueUpdate?.Invoke();
        }

        public void AddModifier(StatisticModifier p_modifier)
        {
            _modifiers.Add(p_modifier);
            ValueUpdate?.Invoke();
        }

        public void RemoveModifier(StatisticModifier p_modifier)
        {
            if (_modifiers.Remove(p_modifier))
            {
                ValueUpdate?.Invoke();
            }
        }
    }
}
