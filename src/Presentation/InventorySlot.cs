/*
 * UI slot that shows one ItemStack: its icon, name, amount, total weight, total value and an
 * optional durability readout with a gradient-coloured bar. SetLogicInventoryStack binds a stack
 * and subscribes to the item's durability events. ClearLogicInventoryStack unsubscribes and
 * unbinds, so the two calls must be paired to avoid stale handlers. Shrink and Unshrink switch
 * between two visual groups, and drag callbacks reach the base class only while IsDraggable is
 * set.
 */
using ElleLia.VF.Items.Data;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    [RequireComponent(typeof(Button))]
    public class InventorySlot: ItemSlot
    {
        [SerializeField] private GameObject    _itemParamsGO       = null;
        [SerializeField] private Image         _icon               = null;
        [SerializeField] private TextMeshProUGUI _name                = null;
        [SerializeField] private TextMeshProUGUI _amount              = null;
        [SerializeField] private TextMeshProUGUI _durability          = null;
        [SerializeField] private TextMeshProUGUI _weight              = null;
        [SerializeField] private TextMeshProUGUI _value               = null;
        [SerializeField] private Image         _shrinkIcon         = null;
        [SerializeField] private GameObject    _defaultGroup       = null;
        [SerializeField] private GameObject    _shrinkGroup        = null;
        [SerializeField] private GameObject    _durabilityBar      = null;
        [SerializeField] private Image         _durabilityBarFill  = null;
        [SerializeField] private Gradient      _durabilityGradient = null;

        /// <summary>
        /// Null while no stack is bound; UpdateDynamicValues and the usable-item handler check for
        /// this.
        /// </summary>
        private ItemStack _currentItemStack = null;

        protected override Image Icon => _icon;
        public override ItemStack ItemStack => _currentItemStack;
        public override GameObject ParamsParent => _itemParamsGO;
        
        /// <summary>
        /// When false, begin and end drag events are swallowed before reaching the base slot.
        /// </summary>
        public bool IsDraggable { get; set; }
        

        public override void SetActive(bool p_active)
        {
            base.SetActive(p_active);
            // Refreshes the texts on every activation; it does nothing while no stack is bound.
            UpdateDynamicValues();
        }

        public void SetLogicInventoryStack(ItemStack p_stack)
        {
            // Activation runs before the new stack is assigned, so its refresh still sees the old
            // stack or none; the refresh at the end of this method shows the new stack.
            SetActive(true);
            
            _currentItemStack = p_stack;

            _icon.sprite = _currentItemStack.Item.Icon;
            _shrinkIcon.sprite = _icon.sprite;
            
            _name.text = _currentItemStack.Item.Name;

            // IDurableItem takes precedence; a UsableItem shows durability only when HasDurability
            // is true, and any other item hides the readout.
            if(_currentItemStack.Item is IDurableItem durableItem)
            {
                // Unsubscribing before subscribing keeps the handler from being attached twice
                // when the same item is bound again.
                durableItem.OnDurabilityTaken -= DurabilityTakenHandler;
                durableItem.OnDurabilityTaken += DurabilityTakenHandler;

                UpdateDurability(durableItem.GetDurabilityPercentage());
            }
            else if (_currentItemStack.Item is UsableItem usableItem && usableItem.HasDurability)
            {
                usableItem.OnUsableValueChanged -= UsableItemUsableValueChangedHandler;
                usableItem.OnUsableValueChanged += UsableItemUsableValueChangedHandler;

                UpdateDurability(usableItem.UsableDurabilityPercentage);
            }
            else
            {
                HideDurability();
            }

            UpdateDynamicValues();
        }

        public void ClearLogicInventoryStack()
        {
            // Requires a bound stack, because the item is read below without a null check.
            SetActive(false);

            if(_currentItemStack.Item is IDurableItem durableItem)
            {
                durableItem.OnDurabilityTaken -= DurabilityTakenHandler;
            }

            // Unsubscribes whether or not HasDurability was true; removing a handler that was
            // never added has no effect on a C# event.
            if (_currentItemStack.Item is UsableItem usableItem)
            {
                usableItem.OnUsableValueChanged -= UsableItemUsableValueChangedHandler;
            }

            _currentItemStack = null;
        }

        public void UpdateDynamicValues()
        {
            if (_currentItemStack == null)
                return;

            _amount.text = _currentItemStack.Amount.ToString();
            // Computes in decimal and truncates to two places; for example, weight 1.234 and
            // amount 2 give 2.468, then 246.8, floored to 246, shown as 2.46.
            _weight.text = $"{ Mathf.FloorToInt((float)((decimal)_currentItemStack.Item.Weight * _currentItemStack.Amount * 100)) / 100f }";
            // Total value of the stack, printed without formatting.
            _value.text = $"{_currentItemStack.Item.GetValue() * _currentItemStack.Amount}";
        }

        public void UpdateName()
        {
            // Requires a bound stack.
            _name.SetText(_currentItemStack.Item.Name);
        }

        public void UpdateAmount(int p_amount)
        {
            // Changes only the label, not the stack; the next UpdateDynamicValues overwrites it
            // with the stack's real amount.
            _amount.text = p_amount.ToString();
        }

        public override void Shrink()
        {
            _defaultGroup.SetActive(false);
            _shrinkGroup.SetActive(true);
        }

        public override void Unshrink()
        {
            _defaultGroup.SetActive(true);
            _shrinkGroup.SetActive(false);
        }

        private void UpdateDurability(float p_percentage)
        {
            _durability.gameObject.SetActive(true);
            _durabilityBar.SetActive(true);

            // Expects a value in 0–100; for example, 75 shows "75%", scales the bar's Y to 0.75
            // and samples the gradient at 0.75.
            _durability.text = $"{p_percentage}%";

            float percentage_100 = p_percentage / 100;
            _durabilityBarFill.transform.localScale = new Vector3(1, percentage_100, 1);
            _durabilityBarFill.color = _durabilityGradient.Evaluate(percentage_100);
        }

        private void UsableItemUsableValueChangedHandler()
        {
            // Errors are logged instead of thrown, so a late event after unbinding only produces a
            // log entry.
            if (_currentItemStack == null)
            {
                Debug.LogError($"_currentItemStack is null reference");
                return;
            }

            UsableItem usableItem = _currentItemStack.Item as UsableItem;
                
            if (usableItem == null)
            {
                Debug.LogError($"_currentItemStack.Item is not UsableItem");
                return;
            }
                        
            UpdateDurability(usableItem.UsableDurabilityPercentage);
        }
        
        private void HideDurability()
        {
            _durability.gameObject.SetActive(false);
            _durabilityBar.SetActive(false);
        }
        
        public override void OnBeginDrag(PointerEventData p_eventData)
        {
            if(IsDraggable)
                base.OnBeginDrag(p_eventData);
        }

        public override void OnEndDrag(PointerEventData p_eventData)
        {
            if(IsDraggable)
                base.OnEndDrag(p_eventData);
        }

        /// <summary>
        /// The argument is ignored; the percentage is read again from the currently bound stack's
        /// item.
        /// </summary>
        private void DurabilityTakenHandler(IDurableItem x = null)
        {
            UpdateDurability(ItemStack.Item.GetDurabilityPercentage());
        }

    }
}
