/*
 * Keeps a pool of item slots for a panel and tracks which one is selected, which tab is current
 * and which categories may be shown. Subclasses take slots with GetSlotFromPool, register them in
 * _slotsLookup under their stack's GUID and hand them back with PutBackSlotToPool. Visibility is
 * recomputed from two filters, the category restriction and the current tab, whenever either
 * changes. Clicks, drag ends and deselection all flow through private handlers that keep
 * SelectedSlot and the item-info texts in step. Activation refreshes the silver and weight texts
 * and re-sorts the slots by name.
 */
using System;
using System.Collections.Generic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace ElleLia.VF.Items.Presentation
{
    /// <summary>
    /// Base of the panels listing item stacks: a pool of slots, selection and clicks, category
    /// tabs and restrictions, sorting by name, drag and drop, and the silver, weight and item-info
    /// texts. Panel elements: 2 silver, 3 weight, 4 item info.
    /// </summary>
    public abstract class ItemListUIController : PanelController
    {
        protected ItemListUIData _data;
        /// <summary>
        /// Maps a stack's GUID to its slot; UpdateStackVisibility indexes it directly, so a GUID
        /// missing here throws.
        /// </summary>
        protected Dictionary<Guid, ItemSlot> _slotsLookup = new Dictionary<Guid, ItemSlot>();
        protected bool _allCategoriesAreAllowed = true;
        /// <summary>
        /// Starts as the editor's drag options; being protected, subclasses can replace it per use.
        /// </summary>
        protected DragOptions _currentDragOptions;

        private readonly Stack<ItemSlot> _pool = new Stack<ItemSlot>();
        private readonly List<ItemSlot> _orderedSlots = new List<ItemSlot>();
        private ItemCategorySO[] _allowedCategories = Array.Empty<ItemCategorySO>();
        /// <summary>
        /// -1 means no tab has been set, so CurrentTab is null and the tab filter lets every
        /// category through.
        /// </summary>
        private int _currentTabIndex = -1;

        private readonly TextMeshProUGUI _silverText;
        private readonly TextMeshProUGUI _weightText;
        private readonly TextMeshProUGUI _itemNameText;
        private readonly TextMeshProUGUI _itemWeightText;
        private readonly TextMeshProUGUI _itemValueText;

        public ItemSlot SelectedSlot { get; private set; }
        public DragAndDropController DragAndDropController { get; } = new DragAndDropController();

        /// <summary>
        /// Slots in use, in the order last sorted (new ones at the end until the next sort).
        /// </summary>
        public IReadOnlyList<ItemSlot> OrderedSlots => _orderedSlots;

        /// <summary>
        /// Current tab, null when the list has no tabs.
        /// </summary>
        public ItemTab CurrentTab => _currentTabIndex < 0 ? null : _data.Tabs[_currentTabIndex];

        public event Action OnSlotSelected;
        public event Action OnSlotDeselected;
        public event Action OnSlotLeftClicked;
        public event Action OnSlotRightClicked;
        public event Action<ItemTab> OnTabChanged;

        protected ItemListUIController(ref PanelControllerBaseData p_baseData, ItemListUIData p_data) : base(ref p_baseData)
        {
            _data = p_data;
            _currentDragOptions = p_data.DragOptions;

            _silverText = PanelReferences.PanelElements[2].GetReference<TextMeshProUGUI>("Silver");
            _weightText = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Weight");
            _itemNameText = PanelReferences.PanelElements[4].GetReference<TextMeshProUGUI>("Item Name");
            _itemWeightText = PanelReferences.PanelElements[4].GetReference<TextMeshProUGUI>("Item Weight");
            _itemValueText = PanelReferences.PanelElements[4].GetReference<TextMeshProUGUI>("Item Value");
        }

        public override void OnStart()
        {
            base.OnStart();

            // Without tabs the index stays -1 and only the category restriction filters slots.
            if (_data.Tabs.Length > 0)
                SetTab(0);
        }

        public override void OnLocaleChanged()
        {
            base.OnLocaleChanged();

            // Re-applies the tab so its name is read in the new locale.
            if (_currentTabIndex >= 0)
                SetTab(_currentTabIndex);

            // Refreshes the item name, which is read through the current locale.
            if (SelectedSlot != null)
                ShowItemInfo(SelectedSlot);
        }

        public override void PreActivationLogic()
        {
            base.PreActivationLogic();

            UpdateSilver();
            UpdateWeight();
            // Sorting on every activation puts slots added since the last sort into name order.
            UpdateSlotsWithCurrentSorting();
        }

        public override void DeactivationLogic()
        {
            base.DeactivationLogic();

            // Clears the info texts and raises OnSlotDeselected, so a reopened panel starts with
            // nothing selected.
            if (SelectedSlot != null)
                SlotDeselectionHandler(SelectedSlot);
        }

        public void SetTab(int p_index)
        {
            // The index is stored before OnSetTab and OnTabChanged run, so CurrentTab already
            // returns the new tab inside them; an out-of-range index throws on the next line after
            // the index has changed.
            _currentTabIndex = p_index;
            ItemTab l_tab = _data.Tabs[p_index];

            OnSetTab(l_tab);
            OnTabChanged?.Invoke(l_tab);
            // Runs last so slots are filtered by the new tab's categories.
            UpdateAllStacksVisibility();
        }

        protected virtual void OnSetTab(ItemTab p_currentTab) { }

        /// <summary>
        /// With restrict set, only stacks of the given categories are shown.
        /// </summary>
        public void SetUiCategoriesRestrictions(bool restrict, ItemCategorySO[] p_categories)
        {
            _allCategoriesAreAllowed = !restrict;
            // With restrict true and null categories the allowed list is empty, so every slot is
            // hidden.
            _allowedCategories = p_categories ?? Array.Empty<ItemCategorySO>();

            UpdateAllStacksVisibility();
        }

        protected ItemSlot GetSlotFromPool()
        {
            ItemSlot l_slot;

            if (_pool.Count > 0)
            {
                l_slot = _pool.Pop();
            }
            else
            {
                // Events are subscribed only when a slot is instantiated; pooled slots keep those
                // subscriptions, so reuse must not subscribe again.
                l_slot = Object.Instantiate(_data.SlotPrefab).GetComponent<ItemSlot>();
                l_slot.OnClicked += SlotClickedHandler;
                l_slot.OnDragBegan += DragAndDropController.BeginDrag;
                l_slot.OnDragEnded += SlotDragEndedHandler;
                OnItemSlotSpawn(l_slot);
            }

            // New and reused slots go to the end; they stay out of name order until
            // UpdateSlotsWithCurrentSorting runs.
            _orderedSlots.Add(l_slot);
            return l_slot;
        }

        /// <summary>
        /// Called once for each newly instantiated slot.
        /// </summary>
        protected virtual void OnItemSlotSpawn(ItemSlot p_slot) { }

        protected void PutBackSlotToPool(ItemSlot p_slot)
        {
            // Clears any drag shrink so a reused slot appears at normal size; _slotsLookup is not
            // touched here.
            p_slot.ResetDrag();
            _orderedSlots.Remove(p_slot);
            _pool.Push(p_slot);
        }

        protected void SlotDeselectionHandler(ItemSlot p_slot)
        {
            // Ignores slots that are not selected, so callers can pass any slot.
            if (p_slot != SelectedSlot)
                return;

            SelectedSlot = null;
            ResetItemInfo();
            OnSlotDeselected?.Invoke();
        }

        /// <summary>
        /// A slot is shown when its item's category passes the restriction and the current tab.
        /// </summary>
        protected void UpdateStackVisibility(Guid p_guid)
        {
            ItemSlot l_slot = _slotsLookup[p_guid];
            bool l_visible = IsCategoryVisible(l_slot.ItemStack.Item.ItemCategory);

            l_slot.SetActive(l_visible);

            // A hidden slot cannot stay selected, so hiding it also clears the info texts.
            if (!l_visible && SelectedSlot == l_slot)
                SlotDeselectionHandler(l_slot);
        }

        protected void UpdateAllStacksVisibility()
        {
            foreach (Guid l_guid in _slotsLookup.Keys)
                UpdateStackVisibility(l_guid);
        }

        /// <summary>
        /// Orders the slots in use by item name.
        /// </summary>
        protected void UpdateSlotsWithCurrentSorting()
        {
            // Slots without a stack compare as an empty name and come first; List.Sort is not
            // stable, so equal names may change order.
            _orderedSlots.Sort((p_a, p_b) => string.Compare(SlotName(p_a), SlotName(p_b), StringComparison.CurrentCulture));
        }

        protected void ResetItemInfo()
        {
            _itemNameText.text = "";
            _itemWeightText.text = "";
            _itemValueText.text = "";
        }

        protected virtual string GetSilverText()
        {
            return "";
        }

        protected virtual string GetWeightText()
        {
            return "";
        }

        protected void UpdateSilver()
        {
            _silverText.text = GetSilverText();
        }

        protected void UpdateWeight()
        {
            _weightText.text = GetWeightText();
        }

        private bool IsCategoryVisible(ItemCategorySO p_category)
        {
            // The restriction is checked before the tab, so a tab cannot show a category the
            // restriction excludes.
            if (!_allCategoriesAreAllowed && Array.IndexOf(_allowedCategories, p_category) < 0)
                return false;

            ItemTab l_tab = CurrentTab;

            // A tab with an empty category list shows all categories; otherwise the category must
            // be in it.
            return l_tab == null || l_tab.Categories.Length == 0 || Array.IndexOf(l_tab.Categories, p_category) >= 0;
        }

        /// <summary>
        /// Any click selects the slot; left and right clicks are then reported.
        /// </summary>
        private void SlotClickedHandler(ItemSlot p_slot, PointerEventData p_eventData)
        {
            // A newly selected slot replaces the previous one without raising OnSlotDeselected;
            // other buttons such as middle select without a left or right event.
            SelectedSlot = p_slot;
            ShowItemInfo(p_slot);
            OnSlotSelected?.Invoke();

            if (p_eventData.button == PointerEventData.InputButton.Left)
                OnSlotLeftClicked?.Invoke();
            else if (p_eventData.button == PointerEventData.InputButton.Right)
                OnSlotRightClicked?.Invoke();
        }

        private void SlotDragEndedHandler(ItemSlot p_slot)
        {
            // The slot has already reset its own drag look before raising this event, so only the
            // controller's state is ended here.
            DragAndDropController.EndDrag();
        }

        private void ShowItemInfo(ItemSlot p_slot)
        {
            ItemStack l_stack = p_slot.ItemStack;

            if (l_stack == null)
            {
                ResetItemInfo();
                return;
            }

            _itemNameText.text = l_stack.Item.Name;
            // Truncates to two decimals: 2.345 becomes 234.5, floors to 234, then shows 2.34; the
            // decimal multiply avoids binary rounding before the floor.
            _itemWeightText.text = $"{Mathf.FloorToInt((float)((decimal)l_stack.Item.Weight * 100)) / 100f}";
            _itemValueText.text = l_stack.Item.GetValue().ToString();
        }

        private static string SlotName(ItemSlot p_slot)
        {
            // Returns an empty name when the slot has no stack.
            return p_slot.ItemStack?.Item.Name ?? "";
        }
    }
}
