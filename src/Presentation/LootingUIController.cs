/*
 * Runs a two-pane looting screen that moves items between the player's inventory (the looting's
 * instigator inventory) and a lootable container's inventory. OpenLootingPanel stores the Looting
 * and configures the lootable pane and category limits. It then starts a coroutine that hides the
 * HUD and shows this panel only after the HUD is inactive. PreActivationLogic subscribes input,
 * selection, click, drop and drag handlers on both sub-panels, and DeactivationLogic removes the
 * same handlers, closes any open amount box and shows the HUD again. Single items move on click or
 * Take, while stacks above one open an amount box whose confirm moves the chosen count.
 * _selectedSlotInfo follows the current selection, and a non-null _clickedSlotInfo marks an open
 * amount box, which blocks Take and TakeAll.
 */
using ElleLia.Core.Architecture;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Management.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.Helpers;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Presentation;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.UI.Presentation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace ElleLia.VF.Items.Inventory.Presentation
{

    public partial class LootingUIController : PanelController
    {

        /// <summary>
        /// Wraps SlotSelectionHandler in a parameterless Action that captures both arguments, so
        /// the selection can be recorded by a caller that passes no data.
        /// </summary>
        private System.Action GetSlotSelectionAction(InventoryUIController p_inv, InventorySlot p_slot)
        {
            return () => SlotSelectionHandler(p_inv, p_slot); 
        }

        /// <summary>
        /// Resolves services from SceneContainer and caches UI references by index in
        /// PanelElements. Index 1 is the player side, 2 is the lootable side and 3 is the amount
        /// box.
        /// </summary>
        public LootingUIController(ref PanelControllerBaseData p_baseData, LootingUIData p_uiData, LootingUISFXCollection p_sfxCollection) : base(ref p_baseData)
        {
            _coroutinesManager = SceneContainer.Project.GetElement<ICoroutinesProjectManager>();
            _playerMovement = SceneContainer.Project.Player.GetElement<IMovementPlayerManager>();
            _inventorySceneManager = SceneContainer.GetElement<IInventorySceneManager>();
            _inputSceneManager = SceneContainer.GetElement<IInputSceneManager>();
            // Adds a predicate that reads IsActive each time it is invoked, so the input manager
            // sees this panel's current state rather than its state at construction.
            _inputSceneManager.EnableUiInput += () => IsActive;
            _sfxCollection = p_sfxCollection;

            // The main camera is cached once and used as the game object on which every sound
            // effect is posted.
            _currentCamera = Camera.main;

            /// Amount box
            _amountBoxElement = PanelReferences.PanelElements[3];
            _amountBoxBackground = PanelReferences.PanelElements[3].GetReference<Image>("Background");
            // The amount box gets four sounds: change value, select, cancel and confirm.
            _amountBox = new AmountBox(_amountBoxElement, new AmountBoxAudioData(_sfxCollection.ChangeValueButtonSFX, _sfxCollection.SelectButtonSFX, _sfxCollection.CancelButtonSFX, _sfxCollection.ConfirmButtonSFX));

            _uiData = p_uiData;

            _playerLabel = PanelReferences.PanelElements[1].GetReference<TMPro.TextMeshProUGUI>("Player Label");
            _lootableLabel = PanelReferences.PanelElements[2].GetReference<TMPro.TextMeshProUGUI>("Lootable Label");

            _itemTypesDb = SceneContainer.Project.Databases.GetElement<ItemTypeDatabaseSO>();

            _playerCategoryLabel = PanelReferences.PanelElements[1].GetReference<TMPro.TextMeshProUGUI>("Category_Label");
            _lootableCategoryLabel = PanelReferences.PanelElements[2].GetReference<TMPro.TextMeshProUGUI>("Category_Label");
        }

        /// <summary>
        /// The casts throw InvalidCastException if a named sub-panel is not an
        /// InventoryUIController. The two names come from _uiData.
        /// </summary>
        public override void OnStart()
        {   
            IUiSceneManager uiSceneManager = SceneContainer.GetElement<IUiSceneManager>();

            _hudController = uiSceneManager.GetPanel<HUDPanelController>();
            
            _playerInventoryUI = (InventoryUIController)SubPanels[_uiData.PlayerLootInvPanelName];
            _lootableInventoryUI = (InventoryUIController)SubPanels[_uiData.LootableInvPanelName];
        }

        /// <summary>
        /// The call is ignored while another looting is in progress, since CurrentLooting is
        /// cleared only in PreDeactivationLogic. The player pane is not set up here, only the
        /// lootable one.
        /// </summary>
        public void OpenLootingPanel(Looting p_looting)
        {
            if (CurrentLooting != null)
                return;

            CurrentLooting = p_looting;

            _lootableInventoryUI.SetupController(CurrentLooting.Lootable.Inventory, null, _uiData.DragOptions);

            // Both panes take the lootable's category limits, so the player side is limited to the
            // same categories. Without restriction, both panes get an empty list with restriction
            // off.
            if (CurrentLooting.Lootable.Inventory.Data.RestrictCategories)
            {
                _lootableInventoryUI.SetUiCategoriesRestrictions(restrict: true, CurrentLooting.Lootable.Inventory.Data.Categories);
                _playerInventoryUI.SetUiCategoriesRestrictions(restrict: true, CurrentLooting.Lootable.Inventory.Data.Categories);
            }
            else
            {
                _lootableInventoryUI.SetUiCategoriesRestrictions(restrict: false, Array.Empty<ItemCategorySO>());
                _playerInventoryUI.SetUiCategoriesRestrictions(restrict: false, Array.Empty<ItemCategorySO>());
            }

            _lootableLabel.text = CurrentLooting.Lootable.InteractableName;

            // The panel is not shown here. The coroutine first hides the HUD and waits for it.
            _coroutinesManager.StartCoroutine(OpenPanelRoutine(), this);
        }

        public void CloseLootingPanel()
        {
            // Returns only when there is no looting and the panel is also inactive. Either one
            // alone is enough to go on and hide the panel.
            if (CurrentLooting == null && !IsActive)
                return;

            ShowHidePanel(p_show: false, p_isAdditional: false);
        }

        /// <summary>
        /// Movement is reset and camera rotation is refused while the panel is open. Every
        /// subscription here is removed in DeactivationLogic; a missed removal would make handlers
        /// pile up and fire several times after reopening.
        /// </summary>
        public override void PreActivationLogic()
        {
            _playerMovement.Reset();
            _playerMovement.CanRotateCamera += BlockRotation;

            _inputSceneManager.UiInputLayout.LootingTake.OnPerformed += TakeHandler;
            _inputSceneManager.UiInputLayout.LootingTakeAll.OnPerformed += TakeAllHandler;

            _playerInventoryUI.OnSlotSelected += PlayerSlotSelected;
            _playerInventoryUI.OnSlotDeselected += SlotDeselectionHandler;
            _playerInventoryUI.OnSlotLeftClicked += SlotClickHandler;
            _playerInventoryUI.InventoryDropArea.OnDrop += PlayerInventoryDropHandler;
            // Dragging from one pane enables the other pane's drop area, and ending any drag hides
            // both. This is why each drop handler knows which pane is the source.
            _playerInventoryUI.DragAndDropController.OnBeginDrag += EnableLootableDragArea;
            _playerInventoryUI.DragAndDropController.OnEndDrag += ResetDragAreas;
            _playerInventoryUI.OnTabChanged += SetPlayerCategoryLabel;

            _lootableInventoryUI.OnSlotSelected += LootableSlotSelected;
            _lootableInventoryUI.OnSlotDeselected += SlotDeselectionHandler;
            _lootableInventoryUI.OnSlotLeftClicked += SlotClickHandler;
            _lootableInventoryUI.InventoryDropArea.OnDrop += LootableInventoryDropHandler;
            _lootableInventoryUI.DragAndDropController.OnBeginDrag += EnablePlayerDragArea;
            _lootableInventoryUI.DragAndDropController.OnEndDrag += ResetDragAreas;
            _lootableInventoryUI.OnTabChanged += SetLootableCategoryLabel;

            // Clears stale amount-box state so Take and TakeAll are not blocked from the start.
            _clickedSlotInfo = null;

            SetCursorAvailability(true);

            _playerInventoryUI?.ShowHidePanel(p_show: true, p_fadeDuration: AdditionalPanelData.FadeInTime, p_isAdditional: false);
            _lootableInventoryUI?.ShowHidePanel(p_show: true, p_fadeDuration: AdditionalPanelData.FadeInTime, p_isAdditional: false);
        }

        public override void ActivationLogic()
        {
            base.ActivationLogic();

            _playerMovement.Reset();

            // The amount box background starts hidden and is shown only by OpenAmountBox.
            _amountBoxBackground.transform.gameObject.SetActive(false);
        }

        public override void PreDeactivationLogic()
        {
            base.PreDeactivationLogic();
            
            // Ending the interaction and nulling CurrentLooting lets OpenLootingPanel accept the
            // next looting.
            if (CurrentLooting != null)
            {
                CurrentLooting.FinishInteraction();
                CurrentLooting = null;
            }

            _playerInventoryUI?.ShowHidePanel(p_show: false, p_fadeDuration: AdditionalPanelData.FadeInTime, p_isAdditional: false);
            _lootableInventoryUI?.ShowHidePanel(p_show: false, p_fadeDuration: AdditionalPanelData.FadeInTime, p_isAdditional: false);
        }

        public override void DeactivationLogic()
        {
            _inputSceneManager.UiInputLayout.LootingTake.OnPerformed -= TakeHandler;
            _inputSceneManager.UiInputLayout.LootingTakeAll.OnPerformed -= TakeAllHandler;

            _playerInventoryUI.OnSlotSelected -= PlayerSlotSelected;
            _playerInventoryUI.OnSlotDeselected -= SlotDeselectionHandler;
            _playerInventoryUI.OnSlotLeftClicked -= SlotClickHandler;
            _playerInventoryUI.InventoryDropArea.OnDrop -= PlayerInventoryDropHandler;
            _playerInventoryUI.DragAndDropController.OnBeginDrag -= EnableLootableDragArea;
            _playerInventoryUI.DragAndDropController.OnEndDrag -= ResetDragAreas;
            _playerInventoryUI.OnTabChanged -= SetPlayerCategoryLabel;

            _lootableInventoryUI.OnSlotSelected -= LootableSlotSelected;
            _lootableInventoryUI.OnSlotDeselected -= SlotDeselectionHandler;
            _lootableInventoryUI.OnSlotLeftClicked -= SlotClickHandler;
            _lootableInventoryUI.InventoryDropArea.OnDrop -= LootableInventoryDropHandler;
            _lootableInventoryUI.DragAndDropController.OnBeginDrag -= EnablePlayerDragArea;
            _lootableInventoryUI.DragAndDropController.OnEndDrag -= ResetDragAreas;
            _lootableInventoryUI.OnTabChanged -= SetLootableCategoryLabel;

            // Closes an amount box left open, which also removes its handlers and clears
            // _clickedSlotInfo.
            AmountBoxCloseHandler();

            _playerMovement.CanRotateCamera -= BlockRotation;

            // Brings back the HUD that OpenPanelRoutine hid.
            _hudController.ShowHidePanel(p_show: true, p_isAdditional: false);
        }

        private IEnumerator OpenPanelRoutine()
        {
            _hudController.ShowHidePanel(p_show: false, p_isAdditional: false);

            // Waiting for the HUD to report inactive keeps the HUD and this panel from showing at
            // the same time.
            yield return new WaitUntil(() => _hudController.IsActive == false);

            ShowHidePanel(p_show: true, p_isAdditional: false);
        }

        /// <summary>
        /// Registered on CanRotateCamera while the panel is open, and always answers false.
        /// </summary>
        private bool BlockRotation()
        {
            return false;
        }
        /// <summary>
        /// Ignored while an amount box is open. Otherwise it acts like clicking the selected slot.
        /// </summary>
        private void TakeHandler()
        {
            if (_clickedSlotInfo != null)
                return;

            SlotClickHandler();
        }

        private void TakeAllHandler()
        {
            if (CurrentLooting == null)
                return;

            if (_clickedSlotInfo != null)
                return;

            // Direction is fixed: everything goes from the lootable into the instigator inventory,
            // never the reverse.
            MoveAllItems(CurrentLooting.Lootable.Inventory, CurrentLooting.InstigatorInventory);
        }

        private void PlayerSlotSelected()
        {
            SlotSelectionHandler(_playerInventoryUI, _playerInventoryUI.SelectedSlot);
        }

        private void LootableSlotSelected()
        {
            SlotSelectionHandler(_lootableInventoryUI, _lootableInventoryUI.SelectedSlot);
        }

        private void SlotSelectionHandler(InventoryUIController p_owner, InventorySlot p_slot)
        {
            // Records which pane owns the selected slot, so SlotClickHandler can tell the move
            // direction.
            _selectedSlotInfo = new InventorySlotInfo()
            {
                Owner = p_owner,
                Slot = p_slot
            };
        }

        private void SlotDeselectionHandler()
        {
            _selectedSlotInfo = null;
        }

        /// <summary>
        /// For a stack above one, the click checks that the other inventory can accept it and then
        /// opens the amount box. A single item moves at once, one unit. For example, a lootable
        /// slot holding 5 opens the box, while a lootable slot holding 1 moves that one item to the
        /// player.
        /// </summary>
        private void SlotClickHandler()
        {
            // Throws if clicked with no active looting, including through TakeHandler.
            if (CurrentLooting == null)
                throw new NullReferenceException($"Looting interaction is null");

            // An empty selection or an empty slot does nothing.
            if (_selectedSlotInfo == null || _selectedSlotInfo.Slot.ItemStack == null)
                return;

            ItemStack itemStack = _selectedSlotInfo.Slot.ItemStack;

            if (itemStack.Amount > 1)
            {
                if (_selectedSlotInfo.Owner == _playerInventoryUI && !CurrentLooting.Lootable.Inventory.CanBeAdded(itemStack))
                    return;

                if (_selectedSlotInfo.Owner == _lootableInventoryUI && !CurrentLooting.InstigatorInventory.CanBeAdded(itemStack))
                    return;

                // Marks the amount box as open, which blocks Take and TakeAll until
                // AmountBoxCloseHandler clears it.
                _clickedSlotInfo = _selectedSlotInfo;
                // Passes the source inventory; OpenAmountBox derives the target as the other
                // inventory.
                OpenAmountBox(itemStack, _selectedSlotInfo.Owner == _playerInventoryUI ? CurrentLooting.InstigatorInventory : CurrentLooting.Lootable.Inventory);
                _sfxCollection.MoveButtonSFX?.Post(_currentCamera.gameObject);
            }
            else
            {
                // The owner is matched by reference against the two panes. Any other owner throws.
                if (_selectedSlotInfo.Owner == _playerInventoryUI)
                    MoveItem(CurrentLooting.InstigatorInventory, CurrentLooting.Lootable.Inventory, itemStack.Item, 1);
                else if (_selectedSlotInfo.Owner == _lootableInventoryUI)
                    MoveItem(CurrentLooting.Lootable.Inventory, CurrentLooting.InstigatorInventory, itemStack.Item, 1);
                else throw new NullReferenceException("Inventory UI was not recognized");
            }
        }

        private void SetPlayerCategoryLabel(ItemTab p_tab)
        {
            // Shows the localized name of the newly active tab.
            _playerCategoryLabel.text = p_tab.LocalizeStringEvent.StringReference.GetLocalizedString();
        }

        private void SetLootableCategoryLabel(ItemTab p_tab)
        {
            _lootableCategoryLabel.text = p_tab.LocalizeStringEvent.StringReference.GetLocalizedString();
        }

        /// <summary>
        /// When the destination has a weight limit, the amount is clamped to [0, GetSpaceFor]. For
        /// example, a request of 10 with space for 3 moves 3, and space for 0 passes 0 on to the
        /// scene manager. Without a limit, the amount passes unchanged.
        /// </summary>
        private void MoveItem(IInventoryObjectManager p_from, IInventoryObjectManager p_to, Item p_item, int p_amount, bool p_playSFX = true)
        {
            if (p_to.HasMaxWeight)
            {
                int spaceFor = p_to.GetSpaceFor(p_item);

                p_amount = Math.Clamp(p_amount, 0, spaceFor);
            }

            if (p_playSFX)
                _sfxCollection.MoveButtonSFX?.Post(_currentCamera.gameObject);

            _inventorySceneManager.MoveItem(p_from, p_to, p_item, p_amount);
        }

        private void MoveAllItems(IInventoryObjectManager p_from, IInventoryObjectManager p_to)
        {
            // An empty source returns early, so no MoveAll sound plays.
            if (p_from.IsEmpty)
                return;

            // Flattens the nested lookup into a list before moving. Moving items changes the
            // source, and enumerating the live lookup while it changes would fail.
            List<ItemStack> items = p_from.ItemStacksLookup.Values.SelectMany(x => x.Values).ToList();

            // Each stack moves in full, clamped per stack by MoveItem's weight check, and with its
            // own sound muted.
            for (int i = 0; i < items.Count; i++)
                MoveItem(p_from, p_to, items[i].Item, items[i].Amount, p_playSFX: false);

            // A single sound plays for the whole batch.
            _sfxCollection.MoveAllButtonSFX?.Post(_currentCamera.gameObject);
        }

        private void OpenAmountBox(ItemStack p_itemStack, IInventoryObjectManager p_from)
        {
            // The target is whichever of the two inventories is not the source.
            IInventoryObjectManager target = p_from == CurrentLooting.InstigatorInventory ? CurrentLooting.Lootable.Inventory : CurrentLooting.InstigatorInventory;

            // The delegates are kept in fields so AmountBoxCloseHandler can unsubscribe the same
            // instances. A fresh lambda would not match and would stay attached.
            OnConfirmButtonAction = () => AmountBoxConfirmHandler(p_itemStack, p_from, target);
            OnCancelButtonAction = () => AmountBoxCloseHandler();

            _amountBox.OnConfirm += OnConfirmButtonAction;
            _amountBox.OnCancel += OnCancelButtonAction;
            
            // The picker's maximum is the smaller of the free space and the stack; without a
            // weight limit the space is unbounded, so the whole stack is allowed.
            int spaceFor = Math.Min(target.GetSpaceFor(p_itemStack.Item), p_itemStack.Amount);

            // The box and its background appear only if at least one unit fits. For example, a
            // stack of 8 with space for 5 gives a maximum of 5.
            if (spaceFor > 0)
            {
                _amountBox.Open(p_itemStack, spaceFor);
                _amountBoxBackground.transform.gameObject.SetActive(true);
            }
        }

        private void AmountBoxConfirmHandler(ItemStack p_itemStack, IInventoryObjectManager p_from, IInventoryObjectManager p_to)
        {
            // A chosen value of 0 moves nothing. The move is silent because the amount box plays
            // its own confirm sound.
            if (_amountBox.Value > 0)
                MoveItem(p_from, p_to, p_itemStack.Item, _amountBox.Value, p_playSFX: false);

            AmountBoxCloseHandler();
        }

        /// <summary>
        /// Hides the box, detaches both handlers and clears _clickedSlotInfo, which re-enables Take
        /// and TakeAll.
        /// </summary>
        private void AmountBoxCloseHandler()
        {
            _amountBox.Close();

            _amountBoxBackground.transform.gameObject.SetActive(false);

            _amountBox.OnConfirm -= OnConfirmButtonAction; 
            _amountBox.OnCancel -= OnCancelButtonAction;

            _clickedSlotInfo = null;
        }

        /// <summary>
        /// A drop on the player pane can only come from a lootable drag, since only that drag
        /// enables this drop area. After the move, the area is hidden again.
        /// </summary>
        private void PlayerInventoryDropHandler(PointerEventData p_eventData)
        {
            DropHandler(_lootableInventoryUI, _playerInventoryUI);
            _playerInventoryUI.InventoryDropArea.gameObject.SetActive(false);
        }

        private void LootableInventoryDropHandler(PointerEventData p_eventData)
        {
            DropHandler(_playerInventoryUI, _lootableInventoryUI);
            _lootableInventoryUI.InventoryDropArea.gameObject.SetActive(false);
        }

        private void DropHandler(InventoryUIController p_from, InventoryUIController p_to)
        {
            // Only InventorySlot draggables are handled; anything else dragged is ignored.
            if (p_from.DragAndDropController.Draggable is not InventorySlot slotDragged)
                return;

            if (slotDragged.ItemStack == null || slotDragged.ItemStack.Item == null)
                return;

            // The drag visual is reset before the move, and the whole stack is moved, subject to
            // the weight clamp.
            slotDragged.ResetDrag();

            MoveItem(p_from.CurrentInventoryManager, p_to.CurrentInventoryManager, slotDragged.ItemStack.Item, slotDragged.ItemStack.Amount);
        }

        private void EnablePlayerDragArea()
        {
            _playerInventoryUI.InventoryDropArea.gameObject.SetActive(true);
        }

        private void EnableLootableDragArea()
        {
            _lootableInventoryUI.InventoryDropArea.gameObject.SetActive(true);
        }

        /// <summary>
        /// Called when a drag ends on either pane, whether or not a drop happened.
        /// </summary>
        private void ResetDragAreas()
        {
            _playerInventoryUI.InventoryDropArea.gameObject.SetActive(false);
            _lootableInventoryUI.InventoryDropArea.gameObject.SetActive(false);
        }
    }
}
