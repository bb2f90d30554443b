using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Inventory.Logic;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// Services and the inventory panel the usable-items panel works with.
    /// </summary>
    public partial class UsableItemsUIController : PanelController
    {
        private readonly IUiSceneManager _uiScene;
        private readonly IItemUsageObjectManager _playerUsageManager;
        private readonly InventoryUIControllerSchemeSO _invScheme;
        private InventoryUIController _inventoryUI;
    }
}
