using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Presentation;
using ElleLia.VF.Items.Inventory.Logic;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    internal partial class LootableObjectPresManager : PresentationManager<IObjectContainer, LootableObjectManager>
    {
        /// <summary>
        /// The looting panel of the player's screen, found when the element initializes.
        /// </summary>
        private LootingUIController _lootingUiController;
    }
}
