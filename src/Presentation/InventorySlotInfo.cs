/*
 * Plain pair that links an InventorySlot to the InventoryUIController that owns it, so one object
 * carries both.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Logic;
using ElleLia.VF.Items.Presentation;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    public class InventorySlotInfo
    {
        public InventoryUIController Owner;
        public InventorySlot Slot;
    }
}
