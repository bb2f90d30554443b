/*
 * Wraps four widgets looked up by reference name in a UI element: a slider, a text showing its
 * whole-number value, and confirm and cancel buttons. The widgets start hidden. Open sets the
 * range from 0 to the given maximum, shows the widgets and marks the box open; Close hides them
 * again. Value follows the slider. The button handlers only play their sound and raise OnConfirm
 * or OnCancel while the box is open, leaving the caller to read Value and close the box.
 */
using System;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.UI.Presentation
{
    /// <summary>
    /// Amount picker inside a UI element: a slider from 0 to a maximum, its value text and the
    /// confirm and cancel buttons.
    /// </summary>
    public class AmountBox
    {
        private readonly AmountBoxAudioData _audio;
        private readonly Slider _slider;
        private readonly TextMeshProUGUI _amountText;
        private readonly Button _confirmButton;
        private readonly Button _cancelButton;
        private bool _isOpen;

        /// <summary>
        /// Amount currently picked.
        /// </summary>
        public int Value { get; private set; }

        public event Action OnConfirm;
        public event Action OnCancel;

        public AmountBox(UiElement p_element, AmountBoxAudioData p_audioData)
        {
            _audio = p_audioData;
            _slider = p_element.GetReference<Slider>("Slider");
            _amountText = p_element.GetReference<TextMeshProUGUI>("Amount");
            _confirmButton = p_element.GetReference<Button>("Confirm");
            _cancelButton = p_element.GetReference<Button>("Cancel");

            _slider.onValueChanged.AddListener(SliderChangedHandler);
            _confirmButton.onClick.AddListener(ConfirmHandler);
            _cancelButton.onClick.AddListener(CancelHandler);

            SetWidgetsActive(false);
        }

        /// <summary>
        /// Shows the box with the slider at its maximum.
        /// </summary>
        public void Open(ItemStack p_stack, int p_max)
        {
            _slider.minValue = 0;
            _slider.maxValue = p_max;
            // Setting the slider fires SliderChangedHandler while the box is still closed, so
            // Value updates without the change sound. SetValue then covers the case where the
            // slider already held p_max and fired nothing.
            _slider.value = p_max;
            SetValue(p_max);

            SetWidgetsActive(true);
            _isOpen = true;
            Post(_audio.Select);
        }

        public void Close()
        {
            _isOpen = false;
            SetWidgetsActive(false);
        }

        private void SliderChangedHandler(float p_value)
        {
            // Rounding keeps Value whole even when the slider is not limited to whole numbers; for
            // example, 2.6 becomes 3.
            SetValue(Mathf.RoundToInt(p_value));

            if (_isOpen)
                Post(_audio.ChangeValue);
        }

        private void ConfirmHandler()
        {
            if (!_isOpen)
                return;

            Post(_audio.Confirm);
            OnConfirm?.Invoke();
        }

        private void CancelHandler()
        {
            if (!_isOpen)
                return;

            Post(_audio.Cancel);
            OnCancel?.Invoke();
        }

        private void SetValue(int p_value)
        {
            Value = p_value;
            _amountText.text = p_value.ToString();
        }

        private void SetWidgetsActive(bool p_active)
        {
            _slider.gameObject.SetActive(p_active);
            _amountText.gameObject.SetActive(p_active);
            _confirmButton.gameObject.SetActive(p_active);
            _cancelButton.gameObject.SetActive(p_active);
        }

        /// <summary>
        /// Sounds play on the main camera; without a camera or an event nothing plays.
        /// </summary>
        private static void Post(AK.Wwise.Event p_event)
        {
            Camera l_camera = Camera.main;

            // Camera.main is null when no camera is tagged MainCamera, so the sound is skipped
            // instead of failing.
            if (p_event != null && l_camera != null)
                p_event.Post(l_camera.gameObject);
        }
    }
}
