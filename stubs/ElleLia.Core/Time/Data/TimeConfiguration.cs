// Stand-in for the studio framework's per-mode time settings.
using System;

namespace ElleLia.Core.Time.Data
{
    /// <summary>
    /// Time scale used in one time mode.
    /// </summary>
    [Serializable]
    public class TimeConfiguration
    {
        public TimeMode Mode;
        public float Scale = 1f;
    }
}
