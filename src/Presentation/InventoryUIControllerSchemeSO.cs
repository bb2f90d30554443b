/*
 * Panel scheme asset that builds an InventoryUIController from the panel base data plus the item
 * list settings serialized on this asset.
 */
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Presentation;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Presentation
{ 
    [CreateAssetMenu(menuName = "UI/Gameplay/Items/Inventory/Inventory UI Controller Scheme")]
    public class InventoryUIControllerSchemeSO : PanelControllerSchemeSO
    {
        [SerializeField] private ItemListUIData _data = null;
        
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new InventoryUIController(ref p_baseData, _data);
        }
    }
}
