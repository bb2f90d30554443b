using System;
using ElleLia.Core.Time.Logic;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// Counts a stack's remaining time down on the custom time ticks; at 0 the stack perishes
    /// into another scheme.
    /// </summary>
    public class PerishItemStackAddonController : IItemStackAddonController
    {
        private readonly ItemStack _stack;
        private readonly PerishData _data;
        private readonly ITimeProjectManager _timeManager;

        /// <summary>
        /// Seconds until the stack perishes.
        /// </summary>
        public float TimeLeft { get; set; }

        /// <summary>
        /// Raised once with the stack and the scheme it turns into.
        /// </summary>
        public event Action<(ItemStack, ItemSchemeSO)> OnStackPerish;

        public PerishItemStackAddonController(ITimeProjectManager p_timeManager, ItemStack p_stack, PerishData p_data)
        {
            _timeManager = p_timeManager;
            _stack = p_stack;
            _data = p_data;
            TimeLeft = p_data.PerishTime;

            if (_timeManager != null)
            {
                _timeManager.OnCustomTick += CustomTickHandler;
            }
        }

        /// <summary>
        /// The merged stack keeps the shorter remaining time; the incoming stack's addon stops.
        /// </summary>
        public void OnStackMerge(ItemStack p_incoming)
        {
            if (p_incoming.TryGetAddon(out PerishItemStackAddonController l_other) && l_other != this)
            {
                TimeLeft = Math.Min(TimeLeft, l_other.TimeLeft);
                l_other.OnDestroy();
            }
        }

        public void OnDestroy()
        {
            if (_timeManager != null)
            {
                _timeManager.OnCustomTick -= CustomTickHandler;
            }
        }

        private void CustomTickHandler()
        {
            TimeLeft -= _timeManager.Config.TimeBetweenTicks;
            if (TimeLeft > 0f)
            {
                return;
            }

            OnDestroy();
            OnStackPerish?.Invoke((_stack, _data.PerishedScheme));
        }
    }
}
