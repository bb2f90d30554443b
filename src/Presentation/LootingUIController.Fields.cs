using System;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.Management.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.UI.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// Services, widgets and session state of the looting panel.
    /// </summary>
    public partial class LootingUIController : PanelController
    {
        private readonly ICoroutinesProjectManager _coroutinesManager;
        private readonly IMovementPlayerManager _playerMovement;
        private readonly IInventorySceneManager _inventorySceneManager;
        private readonly IInputSceneManager _inputSceneManager;
        private readonly LootingUISFXCollection _sfxCollection;
        private readonly Camera _currentCamera;
        private readonly LootingUIData _uiData;
        private readonly ItemTypeDatabaseSO _itemTypesDb;

        private readonly UiElement _amountBoxElement;
        private readonly Image _amountBoxBackground;
        private readonly AmountBox _amountBox;

        private readonly TextMeshProUGUI _playerLabel;
        private readonly TextMeshProUGUI _lootableLabel;
        private readonly TextMeshProUGUI _playerCategoryLabel;
        private readonly TextMeshProUGUI _lootableCategoryLabel;

        private HUDPanelController _hudController;
        private InventoryUIController _playerInventoryUI;
        private InventoryUIController _lootableInventoryUI;

        /// <summary>
        /// The slot selected on either side.
        /// </summary>
        private InventorySlotInfo _selectedSlotInfo;

        /// <summary>
        /// The slot whose stack the amount box is open for; null while the box is closed.
        /// </summary>
        private InventorySlotInfo _clickedSlotInfo;

        private Action OnConfirmButtonAction;
        private Action OnCancelButtonAction;

        /// <summary>
        /// The looting session the panel shows; null while no session is open.
        /// </summary>
        public Looting CurrentLooting { get; private set; }
    }
}
