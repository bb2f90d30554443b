/*
 * Keeps a pooled list of slots that mirrors one inventory's stacks, keyed by item GUID.
 * SetupController unhooks any previous inventory, subscribes to the new one's add, remove and
 * update events and builds a slot for every existing stack. Those events then keep _slotsLookup
 * and the pool in step. A right-click takes one unit of the selected item out and adds it to the
 * pouches transaction. DeactivationLogic resolves that transaction. _pouchesManager is assigned in
 * OnStart, so both paths need OnStart to have run first. The header shows the silver amount and
 * the weight truncated to two decimals.
 */
using System;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Pouches.Logic;
using ElleLia.VF.Items.Presentation;
using TMPro;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    public partial class InventoryUIController : ItemListUIController
    {
        /// <summary>
        /// Hides the base member of the same name; the constructor fills this field and
        /// InventoryDropArea exposes it.
        /// </summary>
        protected new InventoryUIDropArea _inventoryDropArea;
        public InventoryUIDropArea InventoryDropArea
        {
            get { return _inventoryDropArea; }
        }

        public IInventoryObjectManager CurrentInventoryManager
        {
            get { return _currentInventoryManager;}
        }

        public event Action OnSetup;
        public event Action<ItemSlot> OnSlotAdded;
        public event Action<ItemSlot> OnSlotRemoved;

        public InventoryUIController(ref PanelControllerBaseData p_baseData, ItemListUIData p_data) : base(ref p_baseData, p_data)
        {
            _categoryText = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("CategoryName");
            _inventoryDropArea = PanelReferences.PanelElements[7].GetReference<InventoryUIDropArea>("Drop Area");

            // Binds to the player's inventory at construction. The max-weight statistic is passed
            // as the override, so the header shows that statistic rather than the inventory's own
            // GetMaxWeight.
            SetupController(SceneContainer.Project.Player.GetElement<IInventoryObjectManager>(true),
                SceneContainer.Project.Player.GetElement<IStatisticsObjectManager>(true).GetStatistic(new UintID(InventorySceneConfigSO.MAX_WEIGHT_STAT_ID), true), _data.DragOptions);

            OnSlotRightClicked += InventorySlotRightClickedHandler;
        }

        public override void OnStart()
        {
            base.OnStart();

            _pouchesManager = SceneContainer.GetElement<IPouchesSceneManager>(true);
        }

        public override void OnLocaleChanged()
        {
            base.OnLocaleChanged();

            // Every slot in the lookup was added by AddSlotHandler as an InventorySlot, so the
            // cast holds.
            foreach (ItemSlot slot in _slotsLookup.Values)
                ((InventorySlot) slot).UpdateName();
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();

            _pouchesManager.ResolveTransaction();
        }

        public override void PreActivationLogic()
        {
            base.PreActivationLogic();

            UpdateAllStacksVisibility();
        }

        public void SetupController(IInventoryObjectManager p_inventory, IStatistic p_overrideMaxWeight, DragOptions p_dragOptions)
        {
            // Unhooks the previous inventory and removes its slots through RemoveSlotHandler
            // before rebinding. Without this, the old inventory's events would keep changing this
            // list.
            if (CurrentInventoryManager != null)
            {
                _currentInventoryManager.OnInventoryUpdate     -= UpdateSilver;
                _currentInventoryManager.OnInventoryUpdate     -= UpdateWeight;
                _currentInventoryManager.OnAddStack            -= AddSlotHandler;
                _currentInventoryManager.OnRemoveStack         -= RemoveSlotHandler;
                _currentInventoryManager.OnUpdateStack         -= UpdateSlotHandler;

                // A copy, since each removal changes the lookup.
                foreach (ItemSlot slot in _slotsLookup.Values.ToArray())
                {
                    RemoveSlotHandler(slot.ItemStack);
                }
            }

            // With null, the previous inventory is unhooked and its slots removed, but no new one
            // is bound.
            if (p_inventory == null)
                return;

            _currentInventoryManager          = p_inventory;
            _overrideMaxWeightStatistic       = p_overrideMaxWeight;
            _allCategoriesAreAllowed          = true;
            _currentDragOptions               = p_dragOptions;

            _currentInventoryManager.OnInventoryUpdate     += UpdateSilver;
            _currentInventoryManager.OnInventoryUpdate     += UpdateWeight;
            _currentInventoryManager.OnAddStack            += AddSlotHandler;
            _currentInventoryManager.OnRemoveStack         += RemoveSlotHandler;
            _currentInventoryManager.OnUpdateStack         += UpdateSlotHandler;

            // Each outer value is a dictionary of stacks, and every stack in each of them gets a
            // slot.
            foreach (var stackKeyValuePair in _currentInventoryManager.ItemStacksLookup.Values)
            {
                foreach (var stack in stackKeyValuePair.Values)
                {
                    AddSlotHandler(stack);
                }
            }

            OnSetup?.Invoke();
        }

        protected override void OnSetTab(ItemTab p_currentTab)
        {
            if (_categoryText != null)
                _categoryText.text = p_currentTab.LocalizeStringEvent.StringReference.GetLocalizedString();
        }

        private void AddSlotHandler(ItemStack p_stack)
        {
            var slot         = GetSlotFromPool();
            var itemSlot     = slot as InventorySlot;

            // Dictionary.Add throws on a repeated key, so no two stacks shown at once may share an
            // item GUID.
            _slotsLookup.Add(p_stack.Item.GUID, itemSlot);
            itemSlot.SetLogicInventoryStack(p_stack);

            UpdateStackVisibility(p_stack.Item.GUID);
            OnSlotAdded?.Invoke(itemSlot);

            // Re-sorting happens only while the panel is open. Stacks added while it is closed are
            // sorted through PreActivationLogic when it opens.
            if (IsActive)
                UpdateSlotsWithCurrentSorting();
        }

        protected override void OnItemSlotSpawn(ItemSlot p_slot)
        {
            var inventorySlot = p_slot as InventorySlot;

            if (inventorySlot == null)
                return;

            // Slots from the pool that are not InventorySlots are left unchanged.
            inventorySlot.IsDraggable  = true;
        }

        private void RemoveSlotHandler(ItemStack p_stack)
        {
            // The indexer throws if no slot was created for this GUID, so a remove must follow a
            // matching add.
            var itemSlot     = (InventorySlot)_slotsLookup[p_stack.Item.GUID];

            if(SelectedSlot == itemSlot)
                SlotDeselectionHandler(SelectedSlot);

            OnSlotRemoved?.Invoke(itemSlot);

            itemSlot.ClearLogicInventoryStack();
            _slotsLookup.Remove(p_stack.Item.GUID);

            // When the last slot goes, the item info is reset so it does not keep showing a
            // removed item.
            if (_slotsLookup.Count == 0)
            {
                ResetItemInfo();
            }

            PutBackSlotToPool(itemSlot);
        }

        private void UpdateSlotHandler(ItemStack p_stack, int p_difference)
        {
            var itemSlot     = (InventorySlot)_slotsLookup[p_stack.Item.GUID];
            itemSlot.UpdateDynamicValues();
        }

        private void InventorySlotRightClickedHandler()
        {
            Item item = SelectedSlot.ItemStack.Item;

            // Remove defaults to an amount of 1, so each right-click moves one unit. It is added
            // to the transaction only if the removal succeeded, and the pouch is created
            // immediately by default.
            if (_currentInventoryManager.Remove(item))
            {
                _pouchesManager.CreateOrGetTransaction().Add(item);
            }
        }

        protected override string GetSilverText()
        {
            // Picks the first slot whose ID.Uint1 equals SILVER_GUID; with no such slot the text
            // is "0".
            ItemSlot silverSlot = _slotsLookup.Values.FirstOrDefault(y => y.ItemStack.Item.ID.Uint1 == SILVER_GUID);

            if (silverSlot == null)
            {
                return "0";
            }

            return silverSlot.ItemStack.Amount.ToString();
        }

        protected override string GetWeightText()
        {
            // Truncates to two decimals the same way as the amount window, for example 12.349
            // becomes "12.34".
            float weight            = Mathf.FloorToInt((float)((decimal)CurrentInventoryManager.TotalWeight * 100)) / 100f;

            float? maxWeight     = null;

            // The override statistic takes precedence over the inventory's own maximum. With
            // neither, only the weight is shown, for example "12.34"; otherwise the text reads
            // "12.34 / 50".
            if (_overrideMaxWeightStatistic != null)
            {
                maxWeight        = Mathf.FloorToInt((float)((decimal)_overrideMaxWeightStatistic.GetValue(true, true) * 100)) / 100f;
            }
            else if (_currentInventoryManager.HasMaxWeight)
            {
                maxWeight        = Mathf.FloorToInt((float)((decimal)_currentInventoryManager.GetMaxWeight() * 100)) / 100f;
            }

            if (maxWeight == null)
                return $"{weight}";

            return $"{weight} / {maxWeight.Value}";
        }
    }
}
