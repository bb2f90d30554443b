/*
 * Settings handed to the looting controller: panel names for both inventories, the amount window
 * name and drag options.
 */
using ElleLia.Core.UI.Logic;
using ElleLia.Helpers;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    public class LootingUIData
    {
        public string PlayerLootInvPanelName;
        public string LootableInvPanelName;

        public string AmountWindowName;
        
        public DragOptions DragOptions;
    }
}
