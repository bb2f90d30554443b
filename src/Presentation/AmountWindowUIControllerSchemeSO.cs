/*
 * Panel scheme asset whose one job is to build an AmountWindowUIController from the panel base
 * data passed by reference.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Inventory.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Presentation
{ 
    [CreateAssetMenu(menuName = "UI/Gameplay/Items/Inventory/Amount Window Controller Scheme")]
    public class AmountWindowUIControllerSchemeSO : PanelControllerSchemeSO
    {
        public override PanelController CreatePanelController(ref PanelControllerBaseData p_baseData)
        {
            return new AmountWindowUIController(ref p_baseData);
        }
    }
}
