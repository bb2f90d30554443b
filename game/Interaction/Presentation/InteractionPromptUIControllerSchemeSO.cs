using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// Creates the interaction prompt panel with its subcontrollers.
    /// </summary>
    [CreateAssetMenu(menuName = "UI/Gameplay/Interaction/Interaction Prompt Scheme")]
    public class InteractionPromptUIControllerSchemeSO : PanelControllerSchemeSO
    {
        /// <summary>
        /// Serialized by reference (one instance per entry), filled in the editor.
        /// </summary>
        [SerializeField] private IInteractionSubcontroller[] _subcontrollers = null;

        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new InteractionPromptUIController(ref p_baseData, _subcontrollers);
        }
    }
}
