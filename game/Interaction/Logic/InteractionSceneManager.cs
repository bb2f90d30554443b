using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// Scene interaction manager with the game's default key bindings.
    /// </summary>
    public class InteractionSceneManager : LogicManager<ISceneContainer>, IInteractionSceneManager
    {
        private static readonly Dictionary<string, string> _bindings = new Dictionary<string, string>
        {
            { "Interact", "E" },
            { "LootingTake", "F" },
            { "LootingTakeAll", "R" },
        };

        public InteractionSceneManager(ISceneContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        /// <summary>
        /// An action without a binding shows its own name.
        /// </summary>
        public string GetInputBindingString(string p_action)
        {
            return _bindings.TryGetValue(p_action ?? "", out string l_key) ? $"[{l_key}]" : $"[{p_action}]";
        }
    }
}
