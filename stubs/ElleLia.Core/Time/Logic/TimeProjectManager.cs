// Stand-in for the studio framework's game time manager: custom ticks from frame time, time modes.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Time.Data;

namespace ElleLia.Core.Time.Logic
{
    /// <summary>
    /// Adds up frame time and raises a custom tick each time the configured interval is reached.
    /// </summary>
    public class TimeProjectManager : LogicManager<IProjectContainer>, ITimeProjectManager, ITickElement
    {
        /// <summary>
        /// Allowance for float rounding when frame times add up (e.g. five frames of 0.02 make 0.1).
        /// </summary>
        private const float TOLERANCE = 0.0001f;

        /// <summary>
        /// Frame time not yet turned into ticks.
        /// </summary>
        private float _elapsed;

        public TimeProjectManager(IProjectContainer p_container, TimeConfigSO p_config) : base(p_container)
        {
            Config = p_config;
        }

        public TimeConfigSO Config { get; }

        public event Action OnCustomTick;

        public event Action<TimeMode> OnChangeTimeMode;

        public void InitializeElement() { }

        public void TickElement()
        {
            _elapsed += UnityEngine.Time.deltaTime;

            while (Config.TimeBetweenTicks > 0f && _elapsed + TOLERANCE >= Config.TimeBetweenTicks)
            {
                _elapsed -= Config.TimeBetweenTicks;
                OnCustomTick?.Invoke();
            }
        }

        public void ChangeTimeMode(TimeMode p_mode)
        {
            OnChangeTimeMode?.Invoke(p_mode);
        }
    }
}
