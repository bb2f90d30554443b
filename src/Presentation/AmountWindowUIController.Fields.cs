using ElleLia.Core.UI.Logic;
using TMPro;
using UnityEngine.UI;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// Widgets and state of the amount window, taken from the panel references in the constructor.
    /// </summary>
    public partial class AmountWindowUIController : PanelController
    {
        private readonly TextMeshProUGUI _itemName;
        private readonly TextMeshProUGUI _valueText;
        private readonly TextMeshProUGUI _weightText;
        private readonly Image _itemIcon;
        private readonly Slider _slider;
        private readonly TextMeshProUGUI _minAmount;
        private readonly TextMeshProUGUI _currentAmount;
        private readonly TextMeshProUGUI _maxAmount;
        private readonly Button _acceptButton;
        private readonly Button _cancelButton;

        /// <summary>
        /// The slot whose stack the window is choosing an amount of.
        /// </summary>
        public InventorySlotInfo InventorySlotInfo { get; private set; }

        /// <summary>
        /// The amount chosen on the slider.
        /// </summary>
        public int CurrentAmount { get; private set; }
    }
}
