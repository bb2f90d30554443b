// Stand-in for the core framework's statistics manager interface of an object.
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// Holds an object's statistics and exhaustible statistics by ID.
    /// </summary>
    public interface IStatisticsObjectManager : ILogicManager<IObjectContainer>
    {
        /// <summary>
        /// Returns the statistic, or null (logging an error when <paramref name="p_required"/>).
        /// </summary>
        IStatistic GetStatistic(UintID p_id, bool p_required = false);

        /// <summary>
        /// Returns the exhaustible statistic, or null (logging an error when <paramref name="p_required"/>).
        /// </summary>
        IExhaustibleStatistic GetExhaustibleStatistic(UintID p_id, bool p_required = false);
    }
}
