using System;

namespace ElleLia.VF.Interaction.Logic
{
    /// <summary>
    /// One interaction between an instigator and an interactable, from its start to its finish.
    /// </summary>
    public class Interaction
    {
        public IInteractionObjectManager Instigator { get; }
        public IInteractableObjectManager Interactable { get; }

        public event Action OnStartInteraction;
        public event Action OnFinishInteraction;

        public Interaction(IInteractionObjectManager p_instigator, IInteractableObjectManager p_interactable)
        {
            Instigator = p_instigator;
            Interactable = p_interactable;
        }

        public void StartInteraction()
        {
            OnStartInteraction?.Invoke();
        }

        public void FinishInteraction()
        {
            OnFinishInteraction?.Invoke();
        }
    }
}
