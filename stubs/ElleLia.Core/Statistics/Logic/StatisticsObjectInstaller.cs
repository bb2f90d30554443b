// Stand-in for the core framework's statistics installer component of an object.
using System;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Statistics.Data;
using UnityEngine;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// Installs a <see cref="StatisticsObjectManager"/> with the statistics set in the inspector.
    /// </summary>
    public class StatisticsObjectInstaller : ObjectContainerInstaller
    {
        [SerializeField] private StatisticData[] _statistics = Array.Empty<StatisticData>();
        [SerializeField] private ExhaustibleStatisticData[] _exhaustibleStatistics = Array.Empty<ExhaustibleStatisticData>();

        public override void Install()
        {
            _ = new StatisticsObjectManager(Container, _statistics, _exhaustibleStatistics);
        }
    }
}
