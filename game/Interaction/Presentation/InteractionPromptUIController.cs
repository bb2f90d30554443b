/*
 * Shows the interaction prompt panel while the player's interaction manager has an interactable
 * selected, and hides it when the selection is cleared. On start, each subcontroller is bound to
 * the panel element at its own index. The controller then subscribes to the player's selection
 * event. Each later selection is passed, with its raycast hit, to every subcontroller's Setup, and
 * a cleared selection disables them all.
 */
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Interaction.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Presentation
{
    /// <summary>
    /// Prompt shown while the player has an interactable selected; its subcontrollers fill it.
    /// </summary>
    public class InteractionPromptUIController : PanelController
    {
        private readonly IInteractionSubcontroller[] _subcontrollers;

        public InteractionPromptUIController(ref PanelControllerBaseData p_baseData, IInteractionSubcontroller[] p_subcontrollers) : base(ref p_baseData)
        {
            _subcontrollers = p_subcontrollers;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Each subcontroller's InteractionUIPanelIndex must fall inside PanelElements, since
            // it is used directly as the element index.
            foreach (IInteractionSubcontroller l_sub in _subcontrollers)
                l_sub.Initialize(PanelReferences.PanelElements[(int)l_sub.InteractionUIPanelIndex], SceneContainer);

            // Subscribing only after the loop means no Setup call can reach a subcontroller before
            // its Initialize.
            SceneContainer.Project.Player.GetElement<IInteractionObjectManager>().OnSelected += SelectedHandler;
        }

        /// <summary>
        /// Shows and fills the prompt for the selected interactable, hides it when cleared.
        /// </summary>
        private void SelectedHandler(IInteractableObjectManager p_interactable, RaycastHit p_hit)
        {
            if (p_interactable == null)
            {
                foreach (IInteractionSubcontroller l_sub in _subcontrollers)
                    l_sub.Disable();

                ShowHidePanel(false);
                return;
            }

            ShowHidePanel(true);

            foreach (IInteractionSubcontroller l_sub in _subcontrollers)
                l_sub.Setup(p_interactable, p_hit);
        }
    }
}
