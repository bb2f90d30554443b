// Stand-in for the core framework's exhaustible statistic: a value kept between 0 and a maximum.
using System;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// A statistic whose value is spent and restored between 0 and <see cref="MaxValue"/>.
    /// </summary>
    public class ExhaustibleStatistic : IExhaustibleStatistic
    {
        public ExhaustibleStatistic(float p_maxValue, float p_value)
        {
            MaxValue = p_maxValue;
            Value = Math.Clamp(p_value, 0f, p_maxValue);
        }

        public float Value { get; private set; }
        public float MaxValue { get; }

        public void AddValue(float p_value)
        {
            Value = Math.Clamp(Value + p_value, 0f, MaxValue);
        }
    }
}
