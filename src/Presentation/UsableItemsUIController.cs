/*
 * Uses an item from the player's inventory when a slot in a named inventory panel is left-clicked
 * while this panel is active. OnStart looks up that panel by the scheme's name. The click handler
 * is attached before activation and detached before deactivation.
 */
using ElleLia.Core.Architecture;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.UI.Presentation;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    public partial class UsableItemsUIController : PanelController
    {
        public UsableItemsUIController(ref PanelControllerBaseData p_baseData, InventoryUIControllerSchemeSO p_invScheme) : base(ref p_baseData)
        {
            _uiScene = SceneContainer.GetElement<IUiSceneManager>();
            _playerUsageManager = SceneContainer.Project.Player.GetElement<IItemUsageObjectManager>();

            _invScheme = p_invScheme;
        }

        public override void OnStart()
        {
            _inventoryUI = _uiScene.GetPanel<InventoryUIController>(_invScheme.PanelName);
        }

        public override void PreActivationLogic()
        {
            // The panel lookup can leave _inventoryUI null, and then no handler is attached.
            if (_inventoryUI != null)
                _inventoryUI.OnSlotLeftClicked += SlotClickedHandler;
        }

        public override void PreDeactivationLogic()
        {
            if (_inventoryUI != null)
                _inventoryUI.OnSlotLeftClicked -= SlotClickedHandler;
        }

        private void SlotClickedHandler()
        {
            // Only stacks whose item is a UsableItem go to the usage manager; other clicks do
            // nothing.
            if (_inventoryUI.SelectedSlot.ItemStack.Item is UsableItem)
                _playerUsageManager.UseItemFromInventory(_inventoryUI.SelectedSlot.ItemStack);
        }
    }
}
