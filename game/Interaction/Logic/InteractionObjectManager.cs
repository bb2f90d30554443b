/*
 * Holds the current selection with its raycast hit, and at most one running interaction. Interact
 * checks the selection, asks the interactable to create an interaction, assigns it, records it and
 * starts it. When the interaction finishes, the handler clears CurrentInteraction so another
 * interaction can begin.
 */
using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// Selects interactables and runs one interaction at a time.
    /// </summary>
    public class InteractionObjectManager : LogicManager<IObjectContainer>, IInteractionObjectManager
    {
        /// <summary>
        /// Kept from Select so that Interact can pass it to TryCreateInteraction.
        /// </summary>
        private RaycastHit _selectedHit;

        public IInteractableObjectManager Selected { get; private set; }
        public Interaction CurrentInteraction { get; private set; }

        public event Action<IInteractableObjectManager, RaycastHit> OnSelected;

        public InteractionObjectManager(IObjectContainer p_container) : base(p_container) { }

        public void InitializeElement() { }

        public bool Select(IInteractableObjectManager p_interactable, RaycastHit p_hit = default)
        {
            // A null interactable skips the check and clears the selection, which makes this
            // method return false.
            if (p_interactable != null && !p_interactable.CanBeSelected)
                return false;

            Selected = p_interactable;
            _selectedHit = p_hit;
            OnSelected?.Invoke(Selected, _selectedHit);

            return Selected != null;
        }

        public bool Interact()
        {
            // CanBeSelected is checked again because it can change after selection.
            if (Selected == null || CurrentInteraction != null || !Selected.CanBeSelected)
                return false;

            if (!Selected.TryCreateInteraction(this, _selectedHit, out Interaction l_interaction))
                return false;

            Selected.AssignToInteraction();

            // CurrentInteraction is recorded and the handler subscribed before starting, so an
            // interaction that finishes during its own start still clears it.
            CurrentInteraction = l_interaction;
            l_interaction.OnFinishInteraction += FinishInteractionHandler;
            l_interaction.StartInteraction();

            return true;
        }

        private void FinishInteractionHandler()
        {
            CurrentInteraction.OnFinishInteraction -= FinishInteractionHandler;
            CurrentInteraction = null;
        }
    }
}
