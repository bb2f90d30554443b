/*
 * Fills the interaction prompt shown for lootable objects. Initialize resolves the interaction
 * definition, the interaction and localization managers, and three text labels from the UI
 * element. Setup then writes the object's name, or a localized empty text when its inventory is
 * empty, followed by the input binding and the action text. Initialize must run before Setup, and
 * Setup ignores interactables that are not lootable.
 */
using ElleLia.Core.Localization.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Interaction.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    public class LootableUISubcontroller : IInteractionSubcontroller
    {
        private IInteractionSceneManager _interactionSceneManager;

        private ILocalizationProjectManager _localizationProjectManager;
        private InteractionDefinitionSO _interactionDefinition;

        private TextMeshProUGUI _lootableName;
        private TextMeshProUGUI _inputText;
        private TextMeshProUGUI _lootAction;

        public uint InteractionUIPanelIndex => 0u;
        /// <summary>
        /// Fixed database ID; Initialize uses it to look up the interaction definition this prompt
        /// displays.
        /// </summary>
        public uint InteractionDefinitionID => 458753u;

        public void Initialize(UiElement p_uiElement, Core.Architecture.Data.ISceneContainer p_container)
        {
            InteractionsDatabaseSO db = p_container.Project.Databases.GetElement<InteractionsDatabaseSO>(true);
            _interactionDefinition = db.GetElementByID(InteractionDefinitionID, true);
            _interactionSceneManager = p_container.GetElement<IInteractionSceneManager>(true);
            _localizationProjectManager = p_container.Project.GetElement<ILocalizationProjectManager>(true);

            // These reference names must match the ones set on the UI element for the lookups to
            // resolve.
            _lootableName = p_uiElement.GetReference<TextMeshProUGUI>("Object Name");
            _inputText = p_uiElement.GetReference<TextMeshProUGUI>("Input Text");
            _lootAction = p_uiElement.GetReference<TextMeshProUGUI>("Action Text");
        }

        public void Setup(IInteractableObjectManager p_interactable, RaycastHit p_raycastHit)
        {
            if (p_interactable is not ILootableObjectManager lootable)
                return;

            _lootableName.text = lootable.InteractableName;

            // An empty inventory replaces the object's name, and the input and action texts are
            // still filled in.
            if (lootable.Inventory.IsEmpty)
            {
                _lootableName.text = _localizationProjectManager.GetLocalizedText("Constructions", "empty_chest");
            }
            
            _inputText.text = _interactionSceneManager.GetInputBindingString(_interactionDefinition.Input);
            _lootAction.text = _interactionDefinition.GetInteractionText(0);
        }

        /// <summary>
        /// Nothing is subscribed or allocated here, so there is nothing to undo.
        /// </summary>
        public void Disable()
        {
        }
    }
}
