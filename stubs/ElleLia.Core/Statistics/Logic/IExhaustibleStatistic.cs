// Stand-in for the core framework's exhaustible statistic interface.
namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// A statistic whose value is spent and restored between 0 and a maximum.
    /// </summary>
    public interface IExhaustibleStatistic
    {
        float Value { get; }

        /// <summary>
        /// Adds to the value, clamped to 0..the maximum.
        /// </summary>
        void AddValue(float p_value);
    }
}
