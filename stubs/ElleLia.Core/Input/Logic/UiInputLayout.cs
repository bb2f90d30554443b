// Stand-in for the studio framework's UI input layout.
using System;

namespace ElleLia.Core.Input.Logic
{
    /// <summary>
    /// Input actions used by UI panels.
    /// </summary>
    public class UiInputLayout
    {
        /// <summary>
        /// Every action performs only while <paramref name="p_enabled"/> returns true.
        /// </summary>
        internal UiInputLayout(Func<bool> p_enabled)
        {
            LootingTake = new InputAction(p_enabled);
            LootingTakeAll = new InputAction(p_enabled);
        }

        public InputAction LootingTake { get; }

        public InputAction LootingTakeAll { get; }
    }
}
