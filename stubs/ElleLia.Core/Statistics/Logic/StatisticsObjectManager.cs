// Stand-in for the core framework's statistics manager of an object.
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Data;
using UnityEngine;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// Holds an object's statistics and exhaustible statistics, built from the installer's data.
    /// </summary>
    public class StatisticsObjectManager : LogicManager<IObjectContainer>, IStatisticsObjectManager
    {
        private readonly Dictionary<UintID, IStatistic> _statistics = new Dictionary<UintID, IStatistic>();
        private readonly Dictionary<UintID, IExhaustibleStatistic> _exhaustibleStatistics = new Dictionary<UintID, IExhaustibleStatistic>();

        public StatisticsObjectManager(IObjectContainer p_container, StatisticData[] p_statistics, ExhaustibleStatisticData[] p_exhaustibleStatistics) : base(p_container)
        {
            foreach (StatisticData l_data in p_statistics)
            {
                _statistics[new UintID(l_data.ID)] = new Statistic(l_data.BaseValue);
            }

            foreach (ExhaustibleStatisticData l_data in p_exhaustibleStatistics)
            {
                _exhaustibleStatistics[new UintID(l_data.ID)] = new ExhaustibleStatistic(l_data.MaxValue, l_data.Value);
            }
        }

        public void InitializeElement()
        {
        }

        public IStatistic GetStatistic(UintID p_id, bool p_required = false)
        {
            if (!_statistics.TryGetValue(p_id, out IStatistic l_statistic) && p_required)
            {
                Debug.LogError($"Statistic {p_id.Value} not found on {Container.GameObject.name}");
            }

            return l_statistic;
        }

        public IExhaustibleStatistic GetExhaustibleStatistic(UintID p_id, bool p_required = false)
        {
            if (!_exhaustibleStatistics.TryGetValue(p_id, out IExhaustibleStatistic l_statistic) && p_required)
            {
                Debug.LogError($"Exhaustible statistic {p_id.Value} not found on {Container.GameObject.name}");
            }

            return l_statistic;
        }
    }
}
