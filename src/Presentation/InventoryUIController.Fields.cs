using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Pouches.Logic;
using ElleLia.VF.Items.Presentation;
using TMPro;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// State of the inventory panel: the shown inventory and the services it works with.
    /// </summary>
    public partial class InventoryUIController : ItemListUIController
    {
        /// <summary>
        /// Element ID of the currency item whose stack amount the silver text shows.
        /// </summary>
        public const uint SILVER_GUID = 65537u;

        private TextMeshProUGUI _categoryText;
        private IInventoryObjectManager _currentInventoryManager;
        private IStatistic _overrideMaxWeightStatistic;
        private IPouchesSceneManager _pouchesManager;

        /// <summary>
        /// The selected slot, which in this panel is always an inventory slot.
        /// </summary>
        public new InventorySlot SelectedSlot => (InventorySlot)base.SelectedSlot;
    }
}
