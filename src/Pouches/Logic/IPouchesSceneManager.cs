/*
 * Declares the scene-level contract for building pouches, which are returned as inventory
 * managers, and for opening and resolving a pending items transaction.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Logic;

namespace ElleLia.VF.Items.Inventory.Pouches.Logic
{
    public interface IPouchesSceneManager : ILogicManager<ISceneContainer>, IDisposeElement
    {
        ItemsTransaction CreateOrGetTransaction(bool p_createPouchImmediately = true);
        void ResolveTransaction();

        /// <summary>
        /// Each overload returns the new pouch as an inventory; the placement flag defaults to
        /// true.
        /// </summary>
        IInventoryObjectManager CreatePouch(bool p_createInFrontOfPlayer = true);
        IInventoryObjectManager CreatePouch(ItemReference[] p_itemsReferences, bool p_createInFrontOfPlayer = true);
        IInventoryObjectManager CreatePouch(ItemStack[] p_itemStacks, bool p_createInFrontOfPlayer = true);
        IInventoryObjectManager CreatePouch(Item p_item, int p_amount = 1, bool p_createInFrontOfPlayer = true);
    }
}
