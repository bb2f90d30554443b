using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// The side that selects interactables and starts interactions with them (the player).
    /// </summary>
    public interface IInteractionObjectManager : ILogicManager<IObjectContainer>
    {
        IInteractableObjectManager Selected { get; }

        /// <summary>
        /// Interaction in progress, null when none.
        /// </summary>
        Interaction CurrentInteraction { get; }

        /// <summary>
        /// Raised when the selection changes; the interactable is null when it was cleared.
        /// </summary>
        event Action<IInteractableObjectManager, RaycastHit> OnSelected;

        /// <summary>
        /// Selects the interactable if it can be selected; null clears the selection.
        /// </summary>
        bool Select(IInteractableObjectManager p_interactable, RaycastHit p_hit = default);

        /// <summary>
        /// Creates, assigns and starts an interaction with the selected interactable.
        /// </summary>
        bool Interact();
    }
}
