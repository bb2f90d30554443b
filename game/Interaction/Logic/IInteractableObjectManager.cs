using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Interaction.Data;
using UnityEngine;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// An object that can be selected and interacted with.
    /// </summary>
    public interface IInteractableObjectManager : ILogicManager<IObjectContainer>, IDetectable
    {
        /// <summary>
        /// Raised when the object's state that the prompt shows has changed.
        /// </summary>
        event Action OnInteractableUpdate;

        string InteractableName { get; }
        InteractionDefinitionSO InteractionDefinition { get; }
        bool CanBeSelected { get; }

        /// <summary>
        /// Creates the interaction for the instigator, or returns false when it cannot start.
        /// </summary>
        bool TryCreateInteraction(IInteractionObjectManager p_instigator, RaycastHit p_hit, out Interaction p_interaction);

        /// <summary>
        /// Called after a successful TryCreateInteraction, before the interaction starts.
        /// </summary>
        void AssignToInteraction();
    }
}
