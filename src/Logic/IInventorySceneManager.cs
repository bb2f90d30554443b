using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{

    /// <summary>
    /// The scene logic manager for inventories.
    /// </summary>
    public interface IInventorySceneManager : ILogicManager<ISceneContainer>, IDisposeElement
    {

        /// <summary>
        /// The setup configuration of the inventory.
        /// </summary>
        InventorySceneConfigSO Config { get; }


        /// <summary>
        /// Event that is dispatched when an item is moved from one inventory to another.
        /// </summary>
        event Action<IInventoryObjectManager, IInventoryObjectManager, ItemStack> OnMoveItem;


        /// <summary>
        /// Method to move an item from one inventory to another.
        /// </summary>
        /// <param name="p_from">The source inventory.</param>
        /// <param name="p_to">The target inventory</param>
        /// <param name="p_item">The item.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Indication, if the item could be moved from one to another.</returns>
        bool MoveItem(IInventoryObjectManager p_from, IInventoryObjectManager p_to, Item p_item, int p_amount);

        /// <summary>
        /// Method to add a durable item to be updated over time.
        /// </summary>
        /// <param name="p_durable">The durable item to update.</param>
        void AddDurableItemOverTime(IDurableItem p_durable);

        /// <summary>
        /// Method to remove a durable item that is currently updated over time.
        /// </summary>
        /// <param name="p_durable">The durable item to remove.</param>
        void RemoveDurableItemOverTime(IDurableItem p_durable);
    }
}
