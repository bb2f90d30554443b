/*
 * Asset for the editor menu that creates a usable-items panel controller. It passes the base data
 * by reference, together with an inventory UI scheme set in the inspector.
 */
using ElleLia.Core.UI.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    [CreateAssetMenu(menuName = "UI/Gameplay/Inventory/Usable Items Controller Scheme",
        fileName = "New_Usable_Items_Controller_Scheme")]
    public class UsableItemsUIControllerSchemeSO : PanelControllerSchemeSO
    {
        /// <summary>
        /// This scheme is passed unchanged to every controller the asset creates.
        /// </summary>
        [SerializeField]
        private InventoryUIControllerSchemeSO _inventoryUiScheme;

        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new UsableItemsUIController(ref p_baseData, _inventoryUiScheme);
        }
    }
}
