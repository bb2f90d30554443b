// Stand-in for the studio framework's game time manager interface.
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Time.Data;

namespace ElleLia.Core.Time.Logic
{
    /// <summary>
    /// Raises custom ticks at a fixed interval and announces time mode changes.
    /// </summary>
    public interface ITimeProjectManager : ILogicManager<IProjectContainer>
    {
        TimeConfigSO Config { get; }

        /// <summary>
        /// Raised every <see cref="TimeConfigSO.TimeBetweenTicks"/> seconds.
        /// </summary>
        event Action OnCustomTick;

        event Action<TimeMode> OnChangeTimeMode;

        void ChangeTimeMode(TimeMode p_mode);
    }
}
