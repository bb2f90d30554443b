using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// Scene-wide interaction services.
    /// </summary>
    public interface IInteractionSceneManager : ILogicManager<ISceneContainer>
    {
        /// <summary>
        /// Text of the key bound to the input action, e.g. "[E]".
        /// </summary>
        string GetInputBindingString(string p_action);
    }
}
