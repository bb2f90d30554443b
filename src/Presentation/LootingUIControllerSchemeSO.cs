/*
 * Builds the looting panel controller. It reads the panel names of two inventory schemes, the
 * player's looting inventory and the lootable's, packs them into LootingUIData, and hands that to
 * LootingUIController together with the serialized sound-event collection. Both schemes must be
 * assigned on the asset, because their PanelName is read without a null check.
 */
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Presentation;
using UnityEngine;
using System;

namespace ElleLia.VF.Items.Inventory.Presentation
{ 
    [System.Serializable]
    public class LootingUISFXCollection
    {
        public AK.Wwise.Event ChangeValueButtonSFX;
        public AK.Wwise.Event SelectButtonSFX;
        public AK.Wwise.Event ConfirmButtonSFX;
        public AK.Wwise.Event CancelButtonSFX;
        public AK.Wwise.Event MoveButtonSFX;
        public AK.Wwise.Event MoveAllButtonSFX;
    }
    
    [CreateAssetMenu(menuName = "UI/Gameplay/Items/Inventory/Looting/Looting UI Controller Scheme")]
    public class LootingUIControllerSchemeSO : PanelControllerSchemeSO
    {
        [SerializeField] private InventoryUIControllerSchemeSO _playerLootingInventoryScheme = null;
        [SerializeField] private InventoryUIControllerSchemeSO _lootableInventoryScheme = null;
        [SerializeField] private LootingUISFXCollection _sfxCollection = null;
        
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            // Only the two panel names are filled in; AmountWindowName and DragOptions keep their
            // default values.
            LootingUIData lootingUIData = new LootingUIData
            {
                PlayerLootInvPanelName = _playerLootingInventoryScheme.PanelName,
                LootableInvPanelName = _lootableInventoryScheme.PanelName,
            };
            
            return new LootingUIController(ref p_baseData, lootingUIData, _sfxCollection);
        }
    }
}
