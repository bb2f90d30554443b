using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Save.Logic;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{

    /// <summary>
    /// The object manager that holds all inventory items.
    /// </summary>
    public interface IInventoryObjectManager : ILogicManager<IObjectContainer>, IDisposeElement, ISavableObjectManager
    {


        #region Inventory Values

        /// <summary>
        /// The itemStacksLookup that contains all list of all ItemStacks per inventory.
        /// </summary>
        IReadOnlyDictionary<UlongID, Dictionary<string, ItemStack>> ItemStacksLookup { get; }

        /// <summary>
        /// The data of the inventory.
        /// </summary>
        InventoryObjectData Data { get; }

        /// <summary>
        /// The total weight of all items added to the inventory.
        /// </summary>
        float TotalWeight { get; }

        /// <summary>
        /// Indication, if the inventory contains items at all.
        /// </summary>
        bool IsEmpty { get; }


        /// <summary>
        /// Indication, if we are forced to ignore the current max weight during the next add.
        /// </summary>
        bool ForceIgnoreMaxWeight { get; set; }

        /// <summary>
        /// Indication, if there is a maximum for the inventory.
        /// </summary>
        bool HasMaxWeight { get; }

        /// <summary>
        /// Indication, if the current inventory can be saved.
        /// </summary>
        bool CanSaveObject { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Event that is dispatched when a stack has been added to the inventory.
        /// </summary>
        event System.Action<ItemStack> OnAddStack;

        /// <summary>
        /// Event that is dispatched when a stack has been removed from the inventory.
        /// </summary>
        event System.Action<ItemStack> OnRemoveStack;

        /// <summary>
        /// Event that is dispatched when the amount of an item inside a stack has been removed externally for the inventory.
        /// </summary>
        event System.Action<Item, int> OnRemoveItems;

        /// <summary>
        /// Event that is dispatched when a stack has been updated in the inventory.
        /// </summary>
        event System.Action<ItemStack, int> OnUpdateStack;

        /// <summary>
        /// Event that is dispatched when the inventory has been updated.
        /// </summary>
        event System.Action OnInventoryUpdate;

        /// <summary>
        /// Event that is dispatched when we still have weight left but don't have any space for an item stack.
        /// </summary>
        event System.Action OnAddWeightConditionFailed;

        /// <summary>
        /// Event that is dispatched when the maximum weight of the inventory needs to be altered.
        /// </summary>
        event ElleLia.Helpers.FloatDelegate OnGetMaxWeightModifier;

        #endregion

        #region Methods

        /// <summary>
        /// Getter method to calculate and get the maximum possible weight of the inventory.
        /// </summary>
        /// <returns>The maximum possible weight.</returns>
        float GetMaxWeight();

        #region Add Methods

        /// <summary>
        /// Add an item to the inventory by its UlongID. Note: in case the item is distinct, the amount should be 1.
        /// </summary>
        /// <param name="p_ulongID">The UlongID of the item.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The amount. IMPORTANT: for distinct items, the amount must be 1.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(UlongID p_ulongID, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Add an item to the inventory by its ulong. Note: in case the item is distinct, the amount should be 1.
        /// </summary>
        /// <param name="p_ulongID">The ulong of the item.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The amount. IMPORTANT: for distinct items, the amount must be 1.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(ulong p_ulongID, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Add an item by its scheme. Note: in case the item is distinct, the amount should be 1.
        /// </summary>
        /// <param name="p_scheme">The scheme.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The amount. IMPORTANT: for distinct items, the amount must be 1.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Add an item to the inventory by its item smartobject data.
        /// </summary>
        /// <param name="p_item">The item sm data of the item.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(Item p_item, int p_amount = 1);

        /// <summary>
        /// Add an item stack to the inventory.
        /// </summary>
        /// <param name="p_stack">The stack.</param>
        /// <returns>Indiciation if the stack was added successfully.</returns>
        bool Add(ItemStack p_stack);

        /// <summary>
        /// Add a list of item stacks directly to the current inventory.
        /// </summary>
        /// <param name="p_stacks">The stacks.</param>
        void Add(IEnumerable<ItemStack> p_stacks);

        /// <summary>
        /// Add an item by its scheme from an item reference.
        /// </summary>
        /// <param name="p_itemReference">The reference containing all item specific data.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(ItemReference p_itemReference);

        /// <summary>
        /// Add an item to the inventory by its ulongID. Note: in case the item is distinct, the amount should be 1.
        /// </summary>
        /// <param name="p_ulongID">The ulongID.</param>
        /// <param name="p_assignedStack">The stack that was resolved to the given ulongID.</param>
        /// <param name="p_guid">The mandatory guid for distinct items.</param>
        /// <param name="p_amount">The amount. IMPORTANT: for disticnt items, the amount must be 1.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(UlongID p_ulongID, out ItemStack p_assignedStack, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Add an item to the inventory directly by its item smartobject data.
        /// </summary>
        /// <param name="p_item">The item sm data.</param>
        /// <param name="p_assignedStack">The assigned itemStack with the amount.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(Item p_item, out ItemStack p_assignedStack, int p_amount = 1);

        /// <summary>
        /// Add an item to the inventory directly by its stack.
        /// </summary>
        /// <param name="p_stack">The item stack.</param>
        /// <param name="p_assignedStack">The assigned itemStack with the amount.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool Add(ItemStack p_stack, out ItemStack p_assignedStack);

        /// <summary>
        /// Method to add an item stack with a specific guid to the inventory directly.
        /// </summary>
        /// <param name="p_stack">The item stack.</param>
        /// <returns>Indication, if the item could be added.</returns>
        bool AddWithGuid(ItemStack p_stack);

        #endregion

        #region Remove Methods

        /// <summary>
        /// Remove an item by its ulong from the inventory.
        /// </summary>
        /// <param name="p_ulongID">The ulong.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Inidication, if the item could be removed.</returns>
        bool Remove(ulong p_ulongID, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Remove an item by its UlongID from the inventory.
        /// </summary>
        /// <param name="p_ulongID">The UlongID.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Inidication, if the item could be removed.</returns>
        bool Remove(UlongID p_ulongID, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Remove an item by its scheme from the inventory.
        /// </summary>
        /// <param name="p_schemeSO">The scheme.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Indiciation, if the item could be removed.</returns>
        bool Remove(ItemSchemeSO p_schemeSO, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Remove all a list of stacks by reference from the current inventory.
        /// </summary>
        /// <param name="p_stacks">The stacks.</param>
        void Remove(IEnumerable<ItemStack> p_stacks);

        /// <summary>
        /// Remove an item from the inventory.
        /// </summary>
        /// <param name="p_item">The item sm data.</param>
        /// <param name="p_amount">The amount.</param>
        /// <returns>Indiciation, if the item could be removed.</returns>
        bool Remove(Item p_item, int p_amount = 1);

        /// <summary>
        /// Remove an item from the inventory by its stack.
        /// </summary>
        /// <param name="p_stack">The item stack.</param>
        /// <returns>Indiciation, if the item could be removed.</returns>
        bool Remove(ItemStack p_stack);

        /// <summary>
        /// Remove an item by its scheme and an amount from the inventory.
        /// </summary>
        /// <param name="p_itemReference">The reference containing all item specific data.</param>
        /// <returns>Indication, if the item could be removed.</returns>
        bool Remove(ItemReference p_itemReference);

        /// <summary>
        /// Remove a set of items by an array of references.
        /// IMPORTANT: Make sure, inventory has all specified items, because the method takes for granted, that the items are available.
        /// </summary>
        /// <param name="p_items">The item references.</param>
        /// <returns>Indication, if the items were removed successfully.</returns>
        bool Remove(ItemReference[] p_items);

        /// <summary>
        /// Removes all items from this inventory.
        /// </summary>
        void RemoveAll();

        #endregion

        #region Has Methods

        /// <summary>
        /// Method to check, if a certain UlongID and amount exists.
        /// </summary>
        /// <param name="p_id">The UlongID.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The minimum amount.</param>
        /// <returns>Indiciation, if the given item exists.</returns>
        bool HasItem(UlongID p_id, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Method to check, if a certain ulong and amount exists.
        /// </summary>
        /// <param name="p_id">The ulong.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The minimum amount.</param>
        /// <returns>Indiciation, if the given item exists.</returns>
        bool HasItem(ulong p_id, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Method to check, if a certain item scheme and amount exists.
        /// </summary>
        /// <param name="p_scheme">The scheme.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <param name="p_amount">The minimum amount.</param>
        /// <returns>Indiciation, if the given item exists.</returns>
        bool HasItem(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Method to check, if a certain item via its reference and apmount exists.
        /// </summary>
        /// <param name="p_reference">The reference containing all item specific data.</param>
        /// <returns>Indiciation, if the given item exists.</returns>
        bool HasItem(ItemReference p_reference, string p_guid = "", int p_amount = 1);

        /// <summary>
        /// Method to check, if a list of items with amounts exists.
        /// </summary>
        /// <param name="p_items">The item references.</param>
        /// <returns>Indication, if all items exist.</returns>
        bool HasItems(ItemReference[] p_items);

        /// <summary>
        /// Method to check, if a certain item smartobject data exists in total.
        /// </summary>
        /// <param name="p_item">The item sm data.</param>
        /// <param name="p_amount">The minimum amount.</param>
        /// <returns>Indiciation, if the given item exists.</returns>
        bool HasItem(Item p_item, int p_amount = 1);

        /// <summary>
        /// Method to check, if a certain item stack exists.
        /// </summary>
        /// <param name="p_stack">The wanted stack.</param>
        /// <returns>Indiciation, if the given item stack exists.</returns>
        bool HasItem(ItemStack p_stack);

        /// <summary>
        /// Method to check, if a list of item stacks exists.
        /// </summary>
        /// <param name="p_items">The item stacks.</param>
        /// <returns>Indiciation, if all stacks were found.</returns>
        bool HasItems(ItemStack[] p_items);

        #endregion

        #region Get Methods

        /// <summary>
        /// Method to return a stack by its UlongID.
        /// </summary>
        /// <param name="p_id">The UlongID.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <returns>The item stack, if it was found in the inventory.</returns>
        ItemStack GetStack(UlongID p_id, string p_guid = "");

        /// <summary>
        /// Method to return a stack by its ulong.
        /// </summary>
        /// <param name="p_id">The ulong.</param>
        /// <param name="p_guid">The mandatory GUID for distinct items.</param>
        /// <returns>The item stack, if it was found in the inventory.</returns>
        ItemStack GetStack(ulong p_id, string p_guid = "");

        /// <summary>
        /// Method to get a stack by its item smart object data.
        /// </summary>
        /// <param name="p_item">The item.</param>
        /// <returns>The item stack, if it was found in the inventory.</returns>
        ItemStack GetStack(Item p_item);

        /// <summary>
        /// Method to get a stack by its scheme.
        /// Note: The first stack with the correct scheme will be returned. If you are working with GUID items, use the specific GUID methods instead.
        /// </summary>
        /// <param name="p_scheme">The scheme.</param>
        /// <returns>The item stack, if it was found in the inventory.</returns>
        ItemStack GetStack(ItemSchemeSO p_scheme);

        /// <summary>
        /// Method to get a stack by its item reference id.
        /// </summary>
        /// <param name="p_id">The item reference: ID.</param>
        /// <returns>The item stack, if it was found in the inventory.</returns>
        ItemStack GetStack(ItemReference p_id);

        /// <summary>
        /// Method to get a list of all item stacks in this inventory.
        /// </summary>
        /// <returns>The list of all item stacks.</returns>
        List<ItemStack> GetAllStacks();

        /// <summary>
        /// Method to get a list of all item stacks in this inventory without the ones that are bounded.
        /// </summary>
        /// <returns>The list of all item stacks except the ones that are bounded.</returns>
        List<ItemStack> GetAllStacksWithoutBounded();

        /// <summary>
        /// Method to get all stacks of an item reference.
        /// </summary>
        /// <param name="p_itemReference">The item reference.</param>
        /// <returns>The item stacks of the reference.</returns>
        ItemStack[] GetStacks(ItemReference p_itemReference);

        /// <summary>
        /// Method to get all stacks of an item scheme.
        /// </summary>
        /// <param name="p_itemScheme">The item scheme of the reference.</param>
        /// <returns>The found item stacks.</returns>
        ItemStack[] GetStacks(ItemSchemeSO p_itemScheme);

        /// <summary>
        /// Method to get all stacks of a UlongID.
        /// </summary>
        /// <param name="p_id">The UlongID.</param>
        /// <returns>The found item stacks.</returns>
        ItemStack[] GetStacks(UlongID p_id);

        /// <summary>
        /// Method to get all stacks of multiple item categories.
        /// </summary>
        /// <param name="p_categories">The item categories.</param>
        /// <returns>The item stacks of all given categories.</returns>
        ItemStack[] GetStacks(ItemCategorySO[] p_categories);

        /// <summary>
        /// Method to get all stacks of an item category.
        /// </summary>
        /// <param name="p_category">The item category.</param>
        /// <returns>The item stacks of the given category.</returns>
        ItemStack[] GetStacks(ItemCategorySO p_category);

        /// <summary>
        /// Method to get the total amount of a item's scheme in the inventory.
        /// </summary>
        /// <param name="p_item">The item scheme.</param>
        /// <returns>The total amount of the given item scheme.</returns>
        int GetItemAmount(ItemSchemeSO p_item);

        #endregion

        #region Lock Methods

        /// <summary>
        /// Lock a certain amount of a specific UlongID from being used.
        /// </summary>
        /// <param name="p_id">The UlongID of the item to lock.</param>
        /// <param name="p_amount">The amount of the item to lock.</param>
        /// <returns>Indiciation, if the amount is available to get locked.</returns>
        bool LockItem(UlongID p_id, int p_amount);

        /// <summary>
        /// Unlocket a certain amount of a specific UlongID that was locked before.
        /// </summary>
        /// <param name="p_id">The UlongID of the item to unlock.</param>
        /// <param name="p_amount">The amount of the item to unlock.</param>
        /// <returns>Indiciation, if the amount was previously locked.</returns>
        bool UnlockItem(UlongID p_id, int p_amount);

        /// <summary>
        /// Getter method to get the locked amount of a specific UlongID.
        /// </summary>
        /// <param name="p_id">The UlongID of the item.</param>
        /// <returns>The amount of locked items.</returns>
        int GetLockedAmount(UlongID p_id);

        #endregion

        #region Capacity Methods

        /// <summary>
        /// Method to check, if an item stack can be added to the inventory without overflowing it.
        /// </summary>
        /// <param name="p_stack">The item stack to check.</param>
        /// <param name="p_ignoreWeight">Indiciation, if the weight of the inventory should be ignored.</param>
        /// <returns>Indication, if the stack can be added without overflowing it.</returns>
        bool CanBeAdded(ItemStack p_stack, bool p_ignoreWeight = false);

        /// <summary>
        /// Method to check, how much of an item fits into the inventory purely by weight and stack size.
        /// </summary>
        /// <param name="p_item">The item to check.</param>
        /// <returns>The amount of this item that could be added.</returns>
        int GetSpaceFor(Item p_item);

        /// <summary>
        /// Method to check, how much of an item scheme fits into the inventory purely by weight and stack size.
        /// </summary>
        /// <param name="p_scheme">The item scheme to check.</param>
        /// <returns>The left amount of items that could be added.</returns>
        int GetSpaceFor(ItemSchemeSO p_scheme);

        /// <summary>
        /// Method to check, if a weight delta is possible to add to the inventory without overflowing it.
        /// </summary>
        /// <param name="p_weight">The weight.</param>
        /// <returns>Indication, if the weight can be added without overflowing it.</returns>
        bool IsSpaceSufficient(float p_weight);

        #endregion

        #region Currency Methods

        /// <summary>
        /// Getter method to return the current amount of the currency item in this inventory.
        /// </summary>
        /// <returns>The amount of currency in this inventory.</returns>
        int GetCurrencyAmount();

        /// <summary>
        /// Add a given amount to the currency item in the inventory. Use it carefully, because if this currency is synched, the synch wont be registered.
        /// </summary>
        /// <param name="p_amount">The amount to add.</param>
        /// <returns>Indication, if the given amount could be added.</returns>
        bool AddCurrencyAmount(int p_amount);

        /// <summary>
        /// Remove a given amount from the currency item in the inventory. Use it carefully, because if this currency is synched, the synch wont be registered.
        /// </summary>
        /// <param name="p_amount">The amount to remove.</param>
        /// <returns>Indication, if the given amount could be removed.</returns>
        bool RemoveCurrencyAmount(int p_amount);

        /// <summary>
        /// Getter method to return the UlongID of the currency item.
        /// </summary>
        /// <returns>The UlongID of the currency item.</returns>
        UlongID GetCurrencyID();

        #endregion

        #endregion
    }
}
