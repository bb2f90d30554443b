/*
 * Shows a dialog for choosing how many items of one inventory slot to act on. SetAmountPanel fills
 * the item's name, value, weight and icon, sets the range from 0 to the stack amount and stores
 * the accept and cancel callbacks. Listeners are attached on pre-activation and detached on
 * deactivation, which also clears the slot and both callbacks. SetAmountPanel must therefore run
 * before the slider can move.
 */
using System;
using ElleLia.Core.UI.Logic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    public partial class AmountWindowUIController : PanelController
    {
        /// <summary>
        /// References are fetched by element index and name, so panel elements 1 to 4 must keep
        /// this layout.
        /// </summary>
        public AmountWindowUIController(ref PanelControllerBaseData p_baseData) : base(ref p_baseData)
        {
            _itemName = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Item Name");
            _valueText = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Silver Text");
            _weightText = PanelReferences.PanelElements[1].GetReference<TextMeshProUGUI>("Weight Text");
            _itemIcon = PanelReferences.PanelElements[1].GetReference<Image>("Item Icon");
            _slider = PanelReferences.PanelElements[2].GetReference<Slider>("Slider");
            _minAmount = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Min");
            _currentAmount = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Current");
            _maxAmount = PanelReferences.PanelElements[3].GetReference<TextMeshProUGUI>("Max");
            _acceptButton = PanelReferences.PanelElements[4].GetReference<Button>("Accept");
            _cancelButton = PanelReferences.PanelElements[4].GetReference<Button>("Cancel");
        }

        public void SetAmountPanel(InventorySlotInfo p_slotInfo, Action p_accept, Action p_cancel)
        {
            InventorySlotInfo = p_slotInfo;
            OnAccept = p_accept;
            OnCancel = p_cancel;

            _itemName.text = InventorySlotInfo.Slot.ItemStack.Item.Name;
            _valueText.text = InventorySlotInfo.Slot.ItemStack.Item.GetValue().ToString();
            // Truncates the weight to two decimals, for example 2.567 gives 256.7, floored to 256,
            // shown as "2.56 (lbs)". Converting to decimal before multiplying keeps a float such
            // as 0.29 from flooring to 0.28.
            _weightText.text = $"{Mathf.FloorToInt((float)((decimal)InventorySlotInfo.Slot.ItemStack.Item.Weight * 100)) / 100f} (lbs)";
            _itemIcon.sprite = InventorySlotInfo.Slot.ItemStack.Item.Icon;

            _minAmount.text = "0";
            _maxAmount.text = InventorySlotInfo.Slot.ItemStack.Amount.ToString();

            // The slider value is used as a fraction of the stack. Its default of 0.5 is rounded
            // by Mathf.RoundToInt, which rounds halves to even: a stack of 5 starts at 2, a stack
            // of 7 at 4.
            _slider.value = 0.5f;
            CurrentAmount = Mathf.RoundToInt(InventorySlotInfo.Slot.ItemStack.Amount * _slider.value);
            _currentAmount.text = CurrentAmount.ToString();
        }

        public override void PreActivationLogic()
        {
            _slider.onValueChanged.AddListener(OnSliderValueChanged);
            _acceptButton.onClick.AddListener(Accept);
            _cancelButton.onClick.AddListener(Cancel);
        }

        public override void DeactivationLogic()
        {
            _slider.onValueChanged.RemoveListener(OnSliderValueChanged);
            _acceptButton.onClick.RemoveListener(Accept);
            _cancelButton.onClick.RemoveListener(Cancel);

            // Clears the slot and both callbacks so nothing carries over to the next opening.
            InventorySlotInfo = null;
            OnAccept = null;
            OnCancel = null;
        }

        private void OnSliderValueChanged(float p_value)
        {
            // Reads the slider directly, so the result matches p_value and is recomputed from the
            // stack amount each time.
            CurrentAmount = Mathf.RoundToInt(InventorySlotInfo.Slot.ItemStack.Amount * _slider.value);
            _currentAmount.text = CurrentAmount.ToString();
        }

        /// <summary>
        /// Replaced, not added to, on each SetAmountPanel call, so only the latest callback runs.
        /// </summary>
        private event Action OnAccept;

        private void Accept()
        {
            OnAccept?.Invoke();
        }

        private event Action OnCancel;

        private void Cancel()
        {
            OnCancel?.Invoke();
        }
    }
}
