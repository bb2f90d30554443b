// Stand-in for the core framework's exhaustible statistic change: a value added to one exhaustible statistic.
using System;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// A value added once to the exhaustible statistic with <see cref="ExStatID"/>.
    /// </summary>
    [Serializable]
    public class ExStatModifiersReference
    {
        public UintID ExStatID;
        public float ValueToAdd;
    }
}
