// Stand-in for the core framework's inspector list of statistic modifiers and exhaustible statistic changes.
using System;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// Statistic modifiers and exhaustible statistic changes set in the inspector.
    /// </summary>
    [Serializable]
    public class InspectorStatsModifiers
    {
        public StatModifiersReference[] StatModifiersReference = Array.Empty<StatModifiersReference>();
        public ExStatModifiersReference[] ExStatModifiersReference = Array.Empty<ExStatModifiersReference>();
    }
}
