using System;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{

    /// <summary>
    /// The object manager for item usage.
    /// </summary>
    /// <seealso cref="ElleLia.VF.Items.Inventory.Logic.IItemUsageObjectManager" />
    public interface IItemUsageObjectManager : ILogicManager<IObjectContainer>, ITickElement
    {
        /// <summary>
        /// The inventory this usage manager works on. UseItemFromInventory takes its stack from
        /// here, and a used item's amount is only reduced after its use time has passed.
        /// </summary>
        IInventoryObjectManager Inventory { get; }

        /// <summary>
        /// Event that is dispatched when an item is used.
        /// </summary>
        event Action<UsableItem> OnUsedItem;

        /// <summary>
        /// Event that is dispatched when an item is being used at the moment.
        /// </summary>
        event Action<UsableItem> OnUsingItem;

        /// <summary>
        /// Method to use an item. The amount will be reduced if the success chance and other criterions are met. The reduce takes place after use time has been passed.
        /// </summary>
        /// <param name="p_usable">The usable.</param>
        /// <returns>Indication, if the item can be used</returns>
        bool UseItem(UsableItem p_usable);

        /// <summary>
        /// Use an item directly on a stack.
        /// </summary>
        /// <param name="p_itemStack">The stack that should be used.</param>
        /// <returns>Indication, if the item could be used.</returns>
        bool UseItemFromInventory(ItemStack p_itemStack);
    }
}
