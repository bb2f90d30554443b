using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Detection.Data;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{

    /// <summary>
    /// The object manager for lootable object such as player's death piles, chests, etc.
    /// </summary>
    public interface ILootableObjectManager : IInteractableObjectManager
    {
        /// <summary>
        /// Indication, if the lootable is currently active.
        /// </summary>
        bool IsActive { get; }


        /// <summary>
        /// Indication, if this lootable is already open.
        /// </summary>
        bool IsOpened { get; }


        /// <summary>
        /// The lootable configuration. It may be null.
        /// </summary>
        LootableObjectConfigSO Config { get; }


        /// <summary>
        /// The inventory of the object.
        /// </summary>
        IInventoryObjectManager Inventory { get; }

        /// <summary>
        /// A inventory with which this specific lootable could be overriden during the current presentation.
        /// This will happen for example, if the player wants to take from a pouch the item it can then put back.
        /// </summary>
        IInventoryObjectManager OverridenInventory { get; set; }

        /// <summary>
        /// Method to active or deactivate the lootable.
        /// </summary>
        void SetActive(bool p_active);
    }
}
