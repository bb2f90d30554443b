// Stand-in for the studio framework's time settings asset.
using UnityEngine;

namespace ElleLia.Core.Time.Data
{
    /// <summary>
    /// Tick interval and the time scale of each mode.
    /// </summary>
    public class TimeConfigSO : ScriptableObject
    {
        [SerializeField]
        private float _timeBetweenTicks = 1f;

        [SerializeField]
        private TimeConfiguration[] _configurations = null;

        /// <summary>
        /// Seconds between two custom ticks.
        /// </summary>
        public float TimeBetweenTicks => _timeBetweenTicks;

        /// <summary>
        /// Settings of the mode; a mode without settings gets scale 1.
        /// </summary>
        public TimeConfiguration GetTimeConfiguration(TimeMode p_mode)
        {
            if (_configurations != null)
            {
                foreach (TimeConfiguration l_configuration in _configurations)
                {
                    if (l_configuration != null && l_configuration.Mode == p_mode)
                    {
                        return l_configuration;
                    }
                }
            }

            return new TimeConfiguration { Mode = p_mode };
        }
    }
}
