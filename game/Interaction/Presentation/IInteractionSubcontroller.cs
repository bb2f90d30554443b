using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// Fills one element of the interaction prompt for some kind of interactable.
    /// </summary>
    public interface IInteractionSubcontroller
    {
        /// <summary>
        /// Index of the prompt panel's element this subcontroller writes into.
        /// </summary>
        uint InteractionUIPanelIndex { get; }

        uint InteractionDefinitionID { get; }

        void Initialize(UiElement p_uiElement, ISceneContainer p_container);
        void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit);
        void Disable();
    }
}
