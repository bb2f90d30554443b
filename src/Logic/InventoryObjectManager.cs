/*
 * Keeps an object's inventory as item stacks grouped first by item ID and then by the item's GUID
 * string, and checks category and an optional weight limit before adding. Every Add overload ends
 * in Add(ItemStack, out ItemStack), which merges a stackable item into one existing stack for its
 * ID and stores each unstackable item as its own stack. Every removal goes through Remove(UlongID,
 * string, int), which takes only unlocked units and drops an ID group once it has no stacks.
 * Durable items and perishable stacks are subscribed to as they enter, so their destruction or
 * spoiling removes or replaces them. InitializeElement must run before the weight limit and
 * starting items apply, and Save and Load write and rebuild the stacks through runtime registers.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Save.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Helpers;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Save.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// As a savable manager it writes its stacks under SaveRegisterID, and Load does nothing while
    /// CanSaveObject is false.
    /// </summary>
    public class InventoryObjectManager : LogicManager<IObjectContainer>, IInventoryObjectManager, ISavableObjectManager
    {
        /// <summary>
        /// Supplies the config whose currency definition the currency methods read; resolved once
        /// from the container's scene.
        /// </summary>
        private readonly IInventorySceneManager _sceneManager;
        /// <summary>
        /// Creates items from an ID or scheme and is passed to each stack's save and load.
        /// </summary>
        private readonly ItemsDatabaseSO _database;

        /// <summary>
        /// Durable items whose OnDestroy is already subscribed; the set keeps the handler from
        /// being attached twice when the same item is added again.
        /// </summary>
        private readonly HashSet<IDurableItem> _durableItems;
        /// <summary>
        /// Stays null until InitializeElement finds the statistic, and while it is null
        /// HasMaxWeight is false and every weight check passes.
        /// </summary>
        private IStatistic _maxWeightStat;

        public string SaveRegisterID => "a2aa6bd5-ec83-4303-9e57-d8c5e5df224b";
        /// <summary>
        /// Only Load reads this flag; Save runs whatever its value.
        /// </summary>
        public bool CanSaveObject { get; set; } = true;
        public InventoryObjectData Data { get; }
        /// <summary>
        /// The outer map is read-only to callers, but the inner dictionaries it returns are the
        /// live ones this manager edits.
        /// </summary>
        public IReadOnlyDictionary<UlongID, Dictionary<string, ItemStack>> ItemStacksLookup =>
            _itemStacksLookup;

        public IInventorySceneManager SceneManager =>
            _sceneManager;
        /// <summary>
        /// Inner keys are Item.GUID.ToString(). Remove deletes an ID entry once its inner
        /// dictionary is empty, so an ID present here always has at least one stack after a
        /// removal.
        /// </summary>
        private Dictionary<UlongID, Dictionary<string, ItemStack>> _itemStacksLookup { get; }
        /// <summary>
        /// Recomputed on every read by summing weight times amount over all stacks, locked units
        /// included. A stack of 4 at 0.5 and one unit at 2 gives 4.0.
        /// </summary>
        public float TotalWeight => _itemStacksLookup.SelectMany(x => x.Value.Select(y => y.Value.Item.Weight * y.Value.Amount)).Sum();

        public event Action<ItemStack> OnAddStack;
        public event Action<ItemStack> OnRemoveStack;
        /// <summary>
        /// Raised with the item and the number of units taken, once per stack touched by a removal.
        /// </summary>
        public event Action<Item, int> OnRemoveItems;
        /// <summary>
        /// The int is the change in amount: positive for a merge, negative for a removal.
        /// </summary>
        public event Action<ItemStack, int> OnUpdateStack;
        public event Action OnInventoryUpdate;

        /// <summary>
        /// Raised by CanBeAdded when the weight check refuses a stack, also when it is only
        /// queried; a category refusal does not raise it.
        /// </summary>
        public event Action OnAddWeightConditionFailed;

        /// <summary>
        /// When true, HasMaxWeight is false, so GetMaxWeight returns 0 and every space and weight
        /// check passes.
        /// </summary>
        public bool ForceIgnoreMaxWeight { get; set; }

        /// <summary>
        /// Counts ID groups, which is correct only because Remove deletes a group when its last
        /// stack goes.
        /// </summary>
        public bool IsEmpty =>
            _itemStacksLookup.Count == 0;

        public virtual bool HasMaxWeight =>
            !ForceIgnoreMaxWeight && _maxWeightStat != null;

        /// <summary>
        /// Each subscriber's value goes into GetMaxWeight on top of the statistic's value.
        /// </summary>
        public event FloatDelegate OnGetMaxWeightModifier;
        /// <summary>
        /// Starts empty; the weight statistic and starting items wait for InitializeElement.
        /// </summary>
        public InventoryObjectManager(IObjectContainer p_container, InventoryObjectData p_data) : base(p_container)
        {
            Data = p_data;
            _itemStacksLookup = new Dictionary<UlongID, Dictionary<string, ItemStack>>();
            _sceneManager = p_container.Scene.GetElement<IInventorySceneManager>();
            _database = p_container.Scene.Project.Databases.GetElement<ItemsDatabaseSO>();
            _durableItems = new HashSet<IDurableItem>();

        }

        /// <summary>
        /// Resolves the weight limit, then adds each starting entry through the normal Add path, so
        /// category and weight checks apply to starting items too.
        /// </summary>
        public virtual void InitializeElement()
        {
            // Looked up first so that the starting items below are weighed against the limit; the
            // ?. leaves the stat null when no statistics manager is returned.
            _maxWeightStat = Container.GetElement<IStatisticsObjectManager>(false)?.GetStatistic(new UintID(InventorySceneConfigSO.MAX_WEIGHT_STAT_ID));
            for (int i = 0; i < Data.StartingItems.ItemsArray.Length; i++)
            {
                if (Data.StartingItems.ItemsArray[i].ItemScheme == null)
                {
                    Debug.LogError($"There is null in starting items (on index \"{i}\") " +
                        $"in objects \"{Container.GameObject.name}\" inventory!");
                    continue;
                }

                Item l_item = Data.StartingItems.ItemsArray[i].ItemScheme.CreateEntityInstance(Container.Scene, 0u, Data.StartingItems.ItemsArray[i].CustomGuid);
                int l_amount = Data.StartingItems.ItemsArray[i].GetAmount();
                // A stackable item, or a single unit, is added as one stack of the full amount.
                if (l_item.CanBeStacked || l_amount <= 1)
                {
                    Add(l_item, l_amount);
                }
                else
                {
                    for (int j = 0; j < l_amount; j++)
                    {
                        // An unstackable item needs one stack per unit, and each is created
                        // without the entry's custom GUID, because a second stack keyed by the
                        // same GUID would collide in the inner dictionary.
                        l_item = Data.StartingItems.ItemsArray[i].ItemScheme.CreateEntityInstance(Container.Scene, 0u);
                        Add(l_item, 1);
                    }
                }
            }
        }

        public virtual void DisposeElement()
        {
            
        }

        #region ADD
        /// <summary>
        /// Returns 0 when no limit applies; otherwise the statistic's value plus what
        /// InvokeAllMembers yields for the modifier subscribers, or 0 when none subscribe.
        /// </summary>
        public float GetMaxWeight()
        {
            if(!HasMaxWeight)
            {
                return 0f;
            }
            return _maxWeightStat.GetValue() + (OnGetMaxWeightModifier?.InvokeAllMembers() ?? 0f);
        }

        /// <summary>
        /// Category is checked before weight, and p_ignoreWeight skips only the weight check.
        /// </summary>
        public bool CanBeAdded(ItemStack p_stack, bool p_ignoreWeight = false)
        {
            if(!Data.IsCategoryAllowed(p_stack.Item.ItemCategory))
            {
                return false;
            }

            if (!p_ignoreWeight && !CanAddStackWeightCondition(p_stack))
            {
                OnAddWeightConditionFailed?.Invoke();
                return false;
            }

            return true;
        }

        /// <summary>
        /// A weightless item fits without limit and returns int.MaxValue before any weight math.
        /// </summary>
        public int GetSpaceFor(Item p_item)
        {
            if(p_item.Weight == 0f)
            {
                return int.MaxValue;
            }
            return GetSpaceFor(p_item.Weight);
        }

        public int GetSpaceFor(ItemSchemeSO p_scheme)
        {
            if(p_scheme.Data.Weight == 0f)
            {
                return int.MaxValue;
            }
            return GetSpaceFor(p_scheme.Data.Weight);
        }

        /// <summary>
        /// Counts how many whole units of p_weight fit in the free weight, comparing in hundredths
        /// so float error cannot lose a unit.
        /// </summary>
        private int GetSpaceFor(float p_weight)
        {
            if(!HasMaxWeight)
            {
                return int.MaxValue;
            }

            // Example: limit 50, total 47.5, item 0.75 gives 250 / 75 = 3 units. When the
            // inventory is already over its limit the free weight is negative and the result can
            // be zero or below.
            int l_maxWeight = Mathf.RoundToInt((GetMaxWeight() - TotalWeight) * 100);
            int l_itemWeight = Mathf.RoundToInt(p_weight * 100);
            // A weight that rounds to 0 hundredths, such as 0.004, counts as weightless and avoids
            // dividing by zero.
            if (l_itemWeight <= 0)
            {
                return int.MaxValue;
            }
            return l_maxWeight / l_itemWeight;
        }

        /// <summary>
        /// Compares one weight against the free weight in hundredths; it does not multiply by an
        /// amount, so callers pass the total they plan to add.
        /// </summary>
        public bool IsSpaceSufficient(float p_weight)
        {
            if (!HasMaxWeight)
            {
                return true;
            }

            int l_maxWeight = Mathf.RoundToInt((GetMaxWeight() - TotalWeight) * 100);
            int l_itemWeight = Mathf.RoundToInt(p_weight * 100);
            return l_maxWeight >= l_itemWeight;
        }

        /// <summary>
        /// Compares the new total with the limit after rounding both to hundredths, so float drift
        /// does not refuse an exact fit. A total of 9.7 plus 3 × 0.1 may sum to 10.0000001, which
        /// rounds to 1000 and equals a limit of 10.
        /// </summary>
        protected virtual bool CanAddStackWeightCondition(ItemStack p_stack)
        {
            if(!HasMaxWeight)
            {
                return true;
            }

            // The stack's full amount is weighed, using the amount it has when passed in.
            int l_newWeight = Mathf.RoundToInt((TotalWeight + p_stack.Item.Weight * p_stack.Amount) * 100);
            int l_max = Mathf.RoundToInt(GetMaxWeight() * 100);
            return l_newWeight <= l_max;
        }

        /// <summary>
        /// Sums every stack with the currency ID, locked units included; returns 0 when no currency
        /// item is configured.
        /// </summary>
        public int GetCurrencyAmount()
        {
            if (_sceneManager.Config.CurrencyItemDefinition == null)
            {
                return 0;
            }

            int l_amount = 0;
            if (HasItem(GetCurrencyID()))
            {
                l_amount = _itemStacksLookup[GetCurrencyID()].Select(x => x.Value.Amount).Sum();
            }
            return l_amount;
        }

        /// <summary>
        /// Reads the currency definition without a null check, so callers test
        /// CurrencyItemDefinition first, as the other currency methods do.
        /// </summary>
        public UlongID GetCurrencyID() =>
            new UlongID(_sceneManager.Config.CurrencyItemDefinition.ElementID.Value);

        /// <summary>
        /// Goes through the normal Add path, so category and weight limits can refuse currency.
        /// </summary>
        public bool AddCurrencyAmount(int p_amount)
        {
            if (_sceneManager.Config.CurrencyItemDefinition == null)
            {
                return false;
            }
            UlongID l_currencyID = new(_sceneManager.Config.CurrencyItemDefinition.ElementID.Value);
            return Add(l_currencyID, p_amount: p_amount);
        }

        public bool RemoveCurrencyAmount(int p_amount)
        {
            if (_sceneManager.Config.CurrencyItemDefinition == null)
            {
                return false;
            }
            UlongID l_currencyID = new(_sceneManager.Config.CurrencyItemDefinition.ElementID.Value);
            // Goes through the normal Remove path, so locked currency units cannot be spent.
            return Remove(l_currencyID, p_amount: p_amount);
        }

        public bool Add(ulong p_ulongID, string p_guid = "", int p_amount = 1) =>
            Add(new UlongID(p_ulongID), p_guid, p_amount);

        public bool Add(UlongID p_ulongID, string p_guid = "", int p_amount = 1) =>
            Add(p_ulongID, out ItemStack _, p_guid, p_amount);

        /// <summary>
        /// The database creates a new item instance for the ID and GUID, which then follows the
        /// Item path below.
        /// </summary>
        public bool Add(UlongID p_ulongID, out ItemStack p_assignedStack, string p_guid = "", int p_amount = 1)
        {
            Item l_item = _database.CreateEntityInstance(Container.Scene, p_ulongID, p_guid);
            return Add(l_item, out p_assignedStack, p_amount);
        }

        public bool Add(ItemReference p_itemReference) =>
            Add(p_itemReference.ItemScheme, p_itemReference.CustomGuid, p_itemReference.GetAmount());

        public bool Add(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1)
        {
            Item l_item = p_scheme.CreateEntityInstance(Container.Scene, 0u, p_guid);
            return Add(l_item, p_amount);
        }

        public bool Add(Item p_item, int p_amount = 1) =>
            Add(p_item, out ItemStack _, p_amount);

        /// <summary>
        /// Turns an item and an amount into stacks: a stackable item becomes one stack of the full
        /// amount, an unstackable one becomes one stack per unit.
        /// </summary>
        public bool Add(Item p_item, out ItemStack p_assignedStack, int p_amount = 1)
        {
            p_assignedStack = null;
            if (p_item.CanBeStacked)
            {
                return Add(new ItemStack(Container.Scene, p_item, p_amount), out p_assignedStack);
            }

            // For one unstackable unit the given instance itself is stored.
            if(p_amount == 1)
            {
                return Add(new ItemStack(Container.Scene, p_item, 1), out p_assignedStack);
            }

            // For several unstackable units the given instance is not stored: each unit is a new
            // database instance for the same ID with no GUID passed. The call returns false at the
            // first refused unit, and units added before it stay.
            for (int i = 0; i < p_amount; i++)
            {
                if (!Add(p_item.ID, out p_assignedStack))
                {
                    return false;
                }
            }
            return true;
        }

        public bool Add(ItemStack p_stack) =>
            Add(p_stack, out _);

        public void Add(IEnumerable<ItemStack> p_stacks)
        {
            foreach (var l_stack in p_stacks)
            {
                Add(l_stack);
            }
        }

        /// <summary>
        /// Validates the stack, registers a durable item, then either merges into an existing stack
        /// or stores the stack. p_assignedStack is the stack that holds the units afterwards, which
        /// after a merge is not p_stack.
        /// </summary>
        public bool Add(ItemStack p_stack, out ItemStack p_assignedStack)
        {
            p_assignedStack = null;

            // A null stack, a stack without an item, or an amount of zero or below is refused
            // before any event is raised.
            if (p_stack == null || p_stack.Item == null || p_stack.Amount <= 0)
            {
                return false;
            }

            if (!CanBeAdded(p_stack))
            {
                return false;
            }

            // An unstackable stack is forced to one unit, and this changes the stack the caller
            // passed in.
            p_stack.Amount = p_stack.Item.CanBeStacked ? p_stack.Amount : 1;

            // A durable item already broken is refused. Registration happens before the stack is
            // stored, so its OnDestroy handler is attached from here on.
            if (p_stack.Item is IDurableItem l_durable)
            {
                if (l_durable.Durability <= 0)
                {
                    return false;
                }

                if (!_durableItems.Contains(l_durable))
                {
                    _durableItems.Add(l_durable);
                    l_durable.OnDestroy += DestroyDurableItemHandler;
                }
            }

            // With a group for this ID present, stackable units merge into one stack and
            // unstackable ones join the group as a new stack.
            if (_itemStacksLookup.TryGetValue(p_stack.Item.ID, out var l_itemDict))
            {
                if (p_stack.Item.CanBeStacked)
                {
                    // Merges into the stack with the same GUID if there is one, otherwise into the
                    // first stack in dictionary order.
                    string l_firstKey = _itemStacksLookup[p_stack.Item.ID].ContainsKey(p_stack.Item.GUID.ToString()) ?
                        p_stack.Item.GUID.ToString() : _itemStacksLookup[p_stack.Item.ID].First().Key;

                    ItemStack l_firstStack = l_itemDict[l_firstKey];
                    
                    // Addons of the receiving stack see the incoming stack before its amount is
                    // added.
                    foreach (IItemStackAddonController l_addon in l_firstStack.GetAddons())
                    {
                        l_addon.OnStackMerge(p_stack);
                    }

                    // The incoming stack object is not stored after a merge; only its amount moves
                    // into the existing stack.
                    l_firstStack.Amount += p_stack.Amount;
                    p_assignedStack = l_firstStack;
                    OnUpdateStack?.Invoke(l_firstStack, p_stack.Amount);
                }
                else
                {
                    // Dictionary.Add throws if a stack with the same GUID string is already in
                    // this group.
                    BindItemAddonEvents(p_stack);
                    l_itemDict.Add(p_stack.Item.GUID.ToString(), p_stack);
                    p_assignedStack = p_stack;
                    OnAddStack?.Invoke(p_stack);
                }
            }
            else
            {
                // First stack for this ID: a new group is created holding just this stack.
                var l_stackDict = new Dictionary<string, ItemStack> { { p_stack.Item.GUID.ToString(), p_stack } };
                BindItemAddonEvents(p_stack);
                _itemStacksLookup.Add(p_stack.Item.ID, l_stackDict);
                p_assignedStack = p_stack;
                OnAddStack?.Invoke(p_stack);
            }
            // Raised once after any successful add, after the more specific event.
            OnInventoryUpdate?.Invoke();
            return true;
        }

        /// <summary>
        /// Like Add(ItemStack, out) but merges only into a stack with the same GUID; a stackable
        /// item with a new GUID gets its own stack even when others share its ID.
        /// </summary>
        public bool AddWithGuid(ItemStack p_stack)
        {
            if (p_stack == null || p_stack.Item == null || p_stack.Amount <= 0)
            {
                return false;
            }

            if (!CanBeAdded(p_stack))
            {
                return false;
            }

            p_stack.Amount = p_stack.Item.CanBeStacked ? p_stack.Amount : 1;

            if (p_stack.Item is IDurableItem l_durable)
            {
                if (l_durable.Durability <= 0)
                {
                    return false;
                }

                if (!_durableItems.Contains(l_durable))
                {
                    _durableItems.Add(l_durable);
                    l_durable.OnDestroy += DestroyDurableItemHandler;
                }
            }

            // The ID group is created before the GUID is looked up, so the GUID lookup below
            // always has a dictionary.
            if (!_itemStacksLookup.TryGetValue(p_stack.Item.ID, out var l_itemDictionary))
            {
                l_itemDictionary = new Dictionary<string, ItemStack>();
                _itemStacksLookup.Add(p_stack.Item.ID, l_itemDictionary);
            }

            // No stack with this GUID yet: the incoming stack itself is stored.
            if (!l_itemDictionary.TryGetValue(p_stack.Item.GUID.ToString(), out var l_stack))
            {
                BindItemAddonEvents(p_stack);
                l_itemDictionary.Add(p_stack.Item.GUID.ToString(), p_stack);
                OnAddStack?.Invoke(p_stack);
                OnInventoryUpdate?.Invoke();
                return true;
            }

            // A stackable stack with the same GUID takes the incoming amount; the incoming stack
            // is not stored.
            if(p_stack.Item.CanBeStacked)
            {
                //Main stack
                foreach (IItemStackAddonController l_addon in l_stack.GetAddons())
                {
                    l_addon.OnStackMerge(p_stack);
                }

                l_stack.Amount += p_stack.Amount;
                OnUpdateStack?.Invoke(l_stack, p_stack.Amount);
                OnInventoryUpdate?.Invoke();
                return true;
            }

            // An unstackable item whose GUID is already stored is refused with a logged error and
            // no event.
            Debug.LogError($"Trying to add unstackable item with specific guid \"{p_stack.Item.GUID.ToString()}\" that already exist!!");

            return false;
        }
        #endregion

        #region REMOVE
        /// <summary>
        /// Takes up to p_amount unlocked units of one ID, from the single stack with p_guid or,
        /// with no GUID, from all stacks of that ID. Returns false without changes for amounts of
        /// zero or below.
        /// </summary>
        public bool Remove(UlongID p_itemID, string p_guid = "", int p_amount = 1)
        {
            if (p_amount <= 0)
            {
                return false;
            }

            // HasItem counts locked units and ignores the amount when a GUID is given, so the
            // unlocked total is checked again below.
            if (!HasItem(p_itemID, p_guid, p_amount))
            {
                Debug.LogError("Item is not in the inventory! Removing impossible: " + p_itemID.ToHex());
                return false;
            }

            // Without a GUID the stacks are sorted largest first and the loop below walks them
            // from the end, so the smallest stacks are emptied first.
            ItemStack[] l_stacks = !string.IsNullOrEmpty(p_guid) ? new ItemStack[] { _itemStacksLookup[p_itemID][p_guid] } :
                _itemStacksLookup[p_itemID].Select(x => x.Value).OrderByDescending(x => x.Amount).ToArray();

            // Only unlocked amounts count, so asking for more than is unlocked is refused.
            int l_notLockedAmount = l_stacks.Sum(x => x.UnlockedAmount);
            if (p_amount > l_notLockedAmount)
            {
                Debug.LogError($"Amount to remove is greater than the items amount in the inventory: " +
                    $"{l_stacks[0].Item.Name} {p_amount}/{l_notLockedAmount}");
                return false;
            }

            int l_removingAmount = p_amount;
            // Example: unlocked stacks of 10, 4 and 2, removing 5. The stack of 2 is dropped and 3
            // remain to remove; the stack of 4 has more than 3 unlocked, loses 3 and keeps 1; the
            // stack of 10 is untouched.
            for (int i = l_stacks.Length - 1; i >= 0; i--)
            {
                ItemStack l_stack = l_stacks[i];

                // A bounded stack makes the call return false.
                if (l_stack.Item.Bounded)
                {
                    return false;
                }

                // Only the unlocked part of a stack is ever taken. A stack whose unlocked amount
                // exceeds what is still needed is reduced in place and the loop ends; otherwise
                // the whole unlocked part is counted against the request, and the stack is dropped
                // unless it holds locked units, which stay.
                if (l_stack.UnlockedAmount > l_removingAmount)
                {
                    // Reduced through the lookup by ID and GUID, which holds the same stack object
                    // as l_stack.
                    _itemStacksLookup[l_stack.Item.ID][l_stack.Item.GUID.ToString()].Amount -= l_removingAmount;
                    OnRemoveItems?.Invoke(l_stack.Item, l_removingAmount);
                    OnUpdateStack?.Invoke(l_stack, -l_removingAmount);
                    break;
                }

                // A stack whose units are all locked is skipped and the next one is tried.
                if (l_stack.UnlockedAmount != 0)
                {
                    l_removingAmount -= l_stack.UnlockedAmount;
                    if (l_stack.LockedAmount > 0)
                    {
                        int l_takenAmount = l_stack.UnlockedAmount;
                        l_stack.Amount = l_stack.LockedAmount;
                        OnRemoveItems?.Invoke(l_stack.Item, l_takenAmount);
                        OnUpdateStack?.Invoke(l_stack, -l_takenAmount);
                        if (l_removingAmount <= 0)
                        {
                            break;
                        }
                        continue;
                    }
                    // The stack is destroyed and its perish subscription removed before listeners
                    // hear of the removal.
                    l_stack.OnDestroy();
                    UnbindItemAddonEvents(l_stack);
                    OnRemoveItems?.Invoke(l_stack.Item, l_stack.UnlockedAmount);
                    OnRemoveStack?.Invoke(l_stack);

                    // Unsubscribing here keeps a removed durable item from calling back into this
                    // manager.
                    if (l_stack.Item is IDurableItem l_durable)
                    {
                        _durableItems.Remove(l_durable);
                        l_durable.OnDestroy -= DestroyDurableItemHandler;
                    }

                    _itemStacksLookup[l_stack.Item.ID].Remove(l_stack.Item.GUID.ToString());

                    if (l_removingAmount <= 0)
                    {
                        break;
                    }
                }
            }

            // Dropping the empty group keeps IsEmpty, HasItem and GetStack from seeing an ID with
            // no stacks.
            if (_itemStacksLookup[p_itemID]?.Count <= 0)
            {
                _itemStacksLookup.Remove(p_itemID);
            }
            OnInventoryUpdate?.Invoke();
            return true;
        }

        public bool Remove(ItemReference p_itemReference) =>
            Remove(new UlongID(p_itemReference.ItemScheme.ElementID.Value), p_itemReference.CustomGuid, p_itemReference.GetAmount());

        public bool Remove(ulong p_itemID, string p_guid = "", int p_amount = 1) =>
            Remove(new UlongID(p_itemID), p_guid, p_amount);

        public bool Remove(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1) =>
            Remove(new UlongID(p_scheme.ElementID.Value), p_guid, p_amount);

        public bool Remove(Item p_item, int p_amount = 1) =>
            Remove(p_item.ID, p_item.GUID.ToString(), p_amount);

        /// <summary>
        /// Asks for the stack's full amount by its GUID, so a stack with any locked units is
        /// refused with a logged error and stays.
        /// </summary>
        public bool Remove(ItemStack p_stack) =>
            Remove(p_stack.Item.ID, p_stack.Item.GUID.ToString(), p_stack.Amount);

        public void Remove(IEnumerable<ItemStack> p_stacks)
        {
            foreach (ItemStack l_stack in p_stacks)
            {
                Remove(l_stack);
            }
        }

        /// <summary>
        /// Removes one unit of the destroyed item, found by its ID and GUID.
        /// </summary>
        private void DestroyDurableItemHandler(IDurableItem p_durable) =>
            Remove(p_durable as Item, 1);
        #endregion

        #region HAS
        /// <summary>
        /// Without a GUID, true when all stacks of the ID together hold at least p_amount, locked
        /// units included. With a GUID, true when a stack with that GUID exists, whatever p_amount
        /// is.
        /// </summary>
        public bool HasItem(UlongID p_id, string p_guid = "", int p_amount = 1)
        {
            if (!_itemStacksLookup.TryGetValue(p_id, out Dictionary<string, ItemStack> l_stackDict))
            {
                return false;
            }

            if (l_stackDict == null || l_stackDict.Count <= 0)
            {
                return false;
            }

            if (string.IsNullOrEmpty(p_guid))
            {
                int l_amount = 0;
                foreach (var l_itemStack in l_stackDict)
                {
                    l_amount += l_itemStack.Value.Amount;
                }
                if (l_amount >= p_amount)
                {
                    return true;
                }
            }
            else
            {
                foreach (var l_itemStack in l_stackDict)
                {
                    if (p_guid != l_itemStack.Value.Item.GUID.ToString())
                    {
                        continue;
                    }

                    return true;
                }
            }
            return false;
        }

        public bool HasItem(ulong p_id, string p_guid = "", int p_amount = 1) =>
            HasItem(new UlongID(p_id), p_guid, p_amount);

        public bool HasItem(ItemSchemeSO p_scheme, string p_guid = "", int p_amount = 1) =>
            HasItem(new UlongID(p_scheme.ElementID.Value), p_guid, p_amount);

        /// <summary>
        /// Looks up by the reference's scheme ID; the reference's own GUID and amount are used only
        /// when passed in as arguments.
        /// </summary>
        public bool HasItem(ItemReference p_reference, string p_guid = "", int p_amount = 1) =>
            HasItem(p_reference.ItemScheme, p_guid, p_amount);

        public bool HasItem(Item p_item, int p_amount = 1) =>
            HasItem(p_item.ID, p_item.GUID.ToString(), p_amount);

        public bool HasItem(ItemStack p_stack) =>
            HasItem(p_stack.Item.ID, p_stack.Item.GUID.ToString(), p_stack.Amount);

        /// <summary>
        /// Every stack must be present by its GUID; an empty array returns true.
        /// </summary>
        public bool HasItems(ItemStack[] p_stacks)
        {
            for (int i = 0; i < p_stacks.Length; i++)
            {
                if (!HasItem(p_stacks[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public bool HasItems(ItemReference[] p_items)
        {
            for (int i = 0; i < p_items.Length; i++)
            {
                if (!HasItem(p_items[i], p_items[i].CustomGuid, p_items[i].GetAmount()))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// All references are checked before any is removed, so a missing item leaves the inventory
        /// unchanged.
        /// </summary>
        public bool Remove(ItemReference[] p_items)
        {
            var l_conditions = new List<(UlongID, string, int)>();
            for (int i = 0; i < p_items.Length; i++)
            {
                UlongID l_itemID = new UlongID(p_items[i].ItemScheme.ElementID.Value);
                if (!HasItem(l_itemID, p_items[i].CustomGuid, p_items[i].GetAmount()))
                {
                    return false;
                }

                l_conditions.Add((l_itemID, p_items[i].CustomGuid, p_items[i].GetAmount()));
            }

            for (int i = 0; i < l_conditions.Count; i++)
            {
                Remove(l_conditions[i].Item1, l_conditions[i].Item2, l_conditions[i].Item3);
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Removes each stack with its full amount, so stacks with locked units or bounded items
        /// stay.
        /// </summary>
        public void RemoveAll()
        {
            // Both levels are copied to arrays first because Remove edits these dictionaries, and
            // editing a Dictionary while enumerating it throws.
            foreach (var l_itemStacks in _itemStacksLookup.Values.ToArray())
            {
                foreach (var l_stack in l_itemStacks.Values.ToArray())
                {
                    Remove(l_stack);
                }
            }
        }

        #region GET
        /// <summary>
        /// Returns a new list, so changing the list does not change the inventory, but its elements
        /// are the stored stack objects.
        /// </summary>
        public List<ItemStack> GetAllStacks()
        {
            List<ItemStack> l_stacks = new List<ItemStack>(1024);
            foreach (Dictionary<string, ItemStack> l_stackDict in _itemStacksLookup.Values)
            {
                l_stacks.AddRange(l_stackDict.Values);
            }
            return l_stacks;
        }

        /// <summary>
        /// Same as GetAllStacks but leaves out stacks whose item is bounded, which Remove would
        /// refuse.
        /// </summary>
        public List<ItemStack> GetAllStacksWithoutBounded()
        {
            List<ItemStack> l_stacks = new List<ItemStack>(1024);
            foreach (Dictionary<string, ItemStack> l_stackDict in _itemStacksLookup.Values)
            {
                foreach (ItemStack l_stack in l_stackDict.Values)
                {
                    if(!l_stack.Item.Bounded)
                    {
                        l_stacks.Add(l_stack);
                    }
                }
            }
            return l_stacks;
        }

        /// <summary>
        /// With no GUID, returns the first stack of the ID in dictionary order; with a GUID, the
        /// stack whose item GUID matches. Returns null when nothing matches.
        /// </summary>
        public ItemStack GetStack(UlongID p_id, string p_guid = "")
        {
            if (!_itemStacksLookup.TryGetValue(p_id, out Dictionary<string, ItemStack> l_stackDict))
            {
                return null;
            }

            if (l_stackDict == null || l_stackDict.Count <= 0)
            {
                return null;
            }

            foreach (var l_stack in l_stackDict)
            {
                if (!string.IsNullOrEmpty(p_guid))
                {
                    if (l_stack.Value.Item.GUID.ToString() != p_guid)
                    {
                        continue;
                    }
                }
                return l_stack.Value;
            }

            return null;
        }

        public ItemStack GetStack(ulong p_id, string p_guid = "") =>
            GetStack(new UlongID(p_id), p_guid);

        /// <summary>
        /// Always passes an empty GUID, so an ID with several stacks yields just one of them.
        /// </summary>
        public ItemStack GetStack(ItemSchemeSO p_scheme) =>
            GetStack(new UlongID(p_scheme.ElementID.Value), string.Empty);

        public ItemStack GetStack(ItemReference p_itemReference) =>
            GetStack(p_itemReference.ItemScheme);

        public ItemStack GetStack(Item p_item) =>
            GetStack(p_item.ID, p_item.GUID.ToString());

        /// <summary>
        /// A stack is included when its category equals any of the given ones; the result order
        /// follows the lookup's enumeration.
        /// </summary>
        public ItemStack[] GetStacks(ItemCategorySO[] p_categories)
        {
            var l_list = new List<ItemStack>();
            foreach (var l_stackDictionary in _itemStacksLookup)
            {
                foreach (var l_stack in l_stackDictionary.Value.Values)
                {
                    var l_scheme = l_stack.Item.ItemCategory;
                    var l_canAdd = false;
                    foreach (var l_cat in p_categories)
                    {
                        if (l_scheme == l_cat)
                        {
                            l_canAdd = true;
                            break;
                        }
                    }

                    if (l_canAdd)
                    {
                        l_list.Add(l_stack);
                    }
                }
            }
            return l_list.ToArray();
        }

        public ItemStack[] GetStacks(ItemCategorySO p_searchingCategory)
        {
            var l_list = new List<ItemStack>();
            foreach (KeyValuePair<UlongID, Dictionary<string, ItemStack>> l_itemGroup in _itemStacksLookup)
            {
                foreach (ItemStack l_stack in l_itemGroup.Value.Values)
                {
                    if (l_stack.Item.ItemCategory == p_searchingCategory)
                    {
                        l_list.Add(l_stack);
                    }
                }
            }
            return l_list.ToArray();
        }

        /// <summary>
        /// Never returns null: an unknown ID gives an empty array.
        /// </summary>
        public ItemStack[] GetStacks(UlongID p_id)
        {
            ItemStack[] l_stacks = Array.Empty<ItemStack>();
            if (!_itemStacksLookup.TryGetValue(p_id, out Dictionary<string, ItemStack> l_stackDict))
            {
                return l_stacks;
            }

            if (l_stackDict != null && l_stackDict.Count > 0)
            {
                l_stacks = l_stackDict.Select(x => x.Value).ToArray();
            }

            return l_stacks;
        }

        public ItemStack[] GetStacks(ItemSchemeSO p_itemScheme) =>
            GetStacks(new UlongID(p_itemScheme.ElementID.Value));


        public ItemStack[] GetStacks(ItemReference p_itemReference) =>
            GetStacks(p_itemReference.ItemScheme);

        /// <summary>
        /// Counts locked units as well.
        /// </summary>
        public int GetItemAmount(ItemSchemeSO p_item)
        {
            ItemStack[] l_stacks = GetStacks(p_item);
            return l_stacks.Sum(x => x.Amount);
        }
        #endregion

        #region LOCK
        /// <summary>
        /// Locks are spread over the stacks in dictionary order, up to each stack's unlocked
        /// amount. The total check counts only units that are not locked yet.
        /// </summary>
        public bool LockItem(UlongID p_id, int p_amount)
        {
            ItemStack[] l_stacks = GetStacks(p_id);
            if (l_stacks == null || l_stacks.Length <= 0)
            {
                return false;
            }

            // Fails before locking anything when the unlocked units of all stacks are too few.
            if (l_stacks.Select(x => x.UnlockedAmount).Sum() < p_amount)
            {
                return false;
            }

            int l_remainingCount = p_amount;
            for (int i = 0; i < l_stacks.Length; i++)
            {
                // Each stack takes the smaller of what remains and its unlocked amount. Locking 7
                // over unlocked stacks of 5 and 4 locks 5, then 2.
                int l_lockedStack = l_remainingCount > l_stacks[i].UnlockedAmount ? l_stacks[i].UnlockedAmount : l_remainingCount;
                l_stacks[i].LockedAmount += l_lockedStack;
                l_remainingCount -= l_lockedStack;
                if(l_remainingCount <= 0)
                {
                    break;
                }
            }

            return l_remainingCount <= 0;
        }

        /// <summary>
        /// This mirrors LockItem, bounded per stack by LockedAmount.
        /// </summary>
        public bool UnlockItem(UlongID p_id, int p_amount)
        {
            // Unlike LockItem there is no total check first, so a short request still unlocks what
            // it can. Unlocking 6 from locked amounts 3 and 1 frees 4 and returns false.
            ItemStack[] l_stacks = GetStacks(p_id);
            if (l_stacks == null || l_stacks.Length <= 0)
            {
                return false;
            }

            int l_remainingCount = p_amount;
            for (int i = 0; i < l_stacks.Length; i++)
            {
                int l_unlockStack = l_remainingCount > l_stacks[i].LockedAmount ? l_stacks[i].LockedAmount : l_remainingCount;
                l_stacks[i].LockedAmount -= l_unlockStack;
                l_remainingCount -= l_unlockStack;
                if (l_remainingCount <= 0)
                {
                    break;
                }
            }

            return l_remainingCount <= 0;
        }

        /// <summary>
        /// Sum of LockedAmount over the stacks of the ID; 0 for an unknown ID.
        /// </summary>
        public int GetLockedAmount(UlongID p_id)
        {
            ItemStack[] l_stacks = GetStacks(p_id);
            if (l_stacks == null || l_stacks.Length <= 0)
            {
                return 0;
            }

            return l_stacks.Select(x => x.LockedAmount).Sum();
        }
        #endregion

        #region EVENTS

        /// <summary>
        /// Removing before adding leaves exactly one subscription, since removing a handler that is
        /// not attached does nothing.
        /// </summary>
        private void BindItemAddonEvents(ItemStack p_stack)
        {
            if(p_stack.TryGetAddon(out PerishItemStackAddonController l_perish))
            {
                l_perish.OnStackPerish -= StackPerishedHandler;
                l_perish.OnStackPerish += StackPerishedHandler;
            }
        }

        /// <summary>
        /// Called when a stack leaves, so a perished stack that is no longer stored cannot call
        /// back in.
        /// </summary>
        private void UnbindItemAddonEvents(ItemStack p_stack)
        {
            if (p_stack.TryGetAddon(out PerishItemStackAddonController l_perish))
            {
                l_perish.OnStackPerish -= StackPerishedHandler;
            }
        }

        /// <summary>
        /// The spoiled stack is removed before the replacement item is added with its full
        /// amount, so its weight no longer counts. If the add is refused by category or weight,
        /// the spoiled stack is still gone.
        /// </summary>
        private void StackPerishedHandler((ItemStack, ItemSchemeSO) p_data)
        {
            Debug.Log($"Stack of item \"{p_data.Item1.Item.Name}\" in amount of {p_data.Item1.Amount}" +
                $" in inventory \"{Container.GameObject.name}\" perished and turned into \"{p_data.Item2.Data.Name}\"");
            // Remove asks for the stack's full amount by its GUID, so it is refused if some of the
            // stack is locked or its item is bounded.
            Remove(p_data.Item1);
            Add(p_data.Item2, p_amount: p_data.Item1.Amount);
        }

        #endregion

        #region SAVE_LOAD
        /// <summary>
        /// Rebuilds this manager's runtime registers from scratch, one per stored stack. Each
        /// register's callback saves its stack when the register itself is written.
        /// </summary>
        public void Save(ISaveRegisterController p_register)
        {
            // Clearing first stops registers from an earlier save staying next to the current
            // stacks.
            p_register.RemoveAllRuntimeElements();
            foreach (Dictionary<string, ItemStack> l_stackGroup in _itemStacksLookup.Values)
            {
                foreach (ItemStack l_stack in l_stackGroup.Values)
                {
                    var l_tiedRegisterID = p_register.CreateRuntimeRegister("451e793c-5952-4aeb-a1de-0c97e9f911ef");
                    // C# gives each foreach pass its own l_stack, so every callback saves the
                    // stack it was created for.
                    p_register.SubscribeRuntimeRegisterSaveCallback(l_tiedRegisterID, x => Save(x, l_stack));
                }
            }
        }

        /// <summary>
        /// Load first empties the inventory through Remove so listeners receive removal events.
        /// Bounded and locks are cleared first because Remove refuses bounded stacks and keeps
        /// locked units; the save keeps no locks.
        /// </summary>
        public void Load(ILoadRegisterController p_register)
        {
            // With saving turned off the current stacks are kept and nothing is loaded.
            if(!CanSaveObject)
            {
                return;
            }

            // Both levels are copied to arrays because Remove edits the dictionaries during the
            // loop.
            foreach (var l_stacks in _itemStacksLookup.Values.ToArray())
            {
                foreach (var l_stack in l_stacks.Values.ToArray())
                {
                    l_stack.Item.Bounded = false;
                    l_stack.LockedAmount = 0;
                    Remove(l_stack);
                }
            }

            // Clear drops anything Remove refused, without removal events.
            _itemStacksLookup.Clear();
            // Loaded stacks skip category and weight checks, so a load can exceed the weight
            // limit; their perish addon is bound as for added stacks.
            p_register.SubscribeRuntimeRegisterLoadCallback(x =>
                ItemStack.CreateAndLoad(x, Container.Scene, _database, stack =>
                {
                    // The group for the loaded item's ID is created on first use.
                    if (!_itemStacksLookup.ContainsKey(stack.Item.ID))
                    {
                        _itemStacksLookup.Add(stack.Item.ID, new Dictionary<string, ItemStack>(32));
                    }

                    // A loaded stack whose GUID is already stored is not added, and no OnAddStack
                    // is raised for it.
                    if (!_itemStacksLookup[stack.Item.ID].ContainsKey(stack.Item.GUID.ToString()))
                    {
                        _itemStacksLookup[stack.Item.ID].Add(stack.Item.GUID.ToString(), stack);
                        BindItemAddonEvents(stack);
                        OnAddStack?.Invoke(stack);
                    }

                    // A loaded durable item is subscribed like an added one, so its destruction
                    // removes it.
                    if (stack.Item is IDurableItem l_durable)
                    {
                        if (!_durableItems.Contains(l_durable))
                        {
                            _durableItems.Add(l_durable);
                            l_durable.OnDestroy += DestroyDurableItemHandler;
                        }
                    }
                    
                    OnInventoryUpdate?.Invoke();
                }));
        }

        /// <summary>
        /// The stack writes itself to the register it is given, with the database passed along.
        /// </summary>
        private void Save(ISaveRegisterController p_register, ItemStack p_stack)
        {
            p_stack.Save(p_register, _database);
        }
        #endregion
    }
}
