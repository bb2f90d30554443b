/*
 * Connects a lootable object's logic events to the player's looting panel. InitializeElement must
 * run before the events fire, because it finds the looting UI controller that both handlers use.
 * EnableElement subscribes the open and close handlers, and DisableElement removes the same
 * handlers. Each handler throws if the logic manager has no current looting interaction, and it
 * does nothing unless the instigator's container GameObject is tagged "Player".
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Presentation;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Items.Inventory.Logic;
using System;

namespace ElleLia.VF.Items.Inventory.Presentation
{
    /// <summary>
    /// Holds methods responsible for controlling the presentation of scene's env items.
    /// </summary>
    internal partial class LootableObjectPresManager : PresentationManager<IObjectContainer, LootableObjectManager>,
        ILootableObjectPresManager
    {
        public LootableObjectPresManager(IObjectContainer p_container) : base(p_container) { }

        public void InitializeElement()
        {
            var uiManager = Container.Scene.GetElement<IUiSceneManager>();
            // This looks up the panel on the scene's UI manager under the player screen name, and
            // the open and close handlers use it afterwards.
            _lootingUiController = uiManager.GetPanel<LootingUIController>(CommonNames.PLAYER_SCREEN_UI);
        }

        public void EnableElement()
        {
            LogicManager.OnLootingInteraction += OpenLootingPanel;
            LogicManager.OnLootableEmptied += CloseLootingPanel;
        }

        public void DisableElement()
        {
            LogicManager.OnLootingInteraction -= OpenLootingPanel;
            // These unsubscribe the same method groups that EnableElement added, so an enable
            // followed by a disable leaves no handler attached.
            LogicManager.OnLootableEmptied -= CloseLootingPanel;
        }

        /// <summary>
        /// Opens looting panel
        /// </summary>
        private void OpenLootingPanel()
        {
            if (LogicManager.Looting == null)
            {
                throw new NullReferenceException("Looting interaction is null!");
            }

            // The panel opens only when the instigator's object is tagged "Player", and it opens
            // with the current looting interaction.
            if (!LogicManager.Looting.InstigatorInventory.Container.GameObject.CompareTag("Player"))
            {
                return;
            }

            _lootingUiController.OpenLootingPanel(LogicManager.Looting);
        }

        /// <summary>
        /// Closes looting panel
        /// </summary>
        private void CloseLootingPanel()
        {
            if (LogicManager.Looting == null)
            {
                throw new NullReferenceException("Looting interaction is null!");
            }

            // Closing is also skipped when the panel is not active, so emptying a lootable with no
            // panel open does nothing.
            if (!LogicManager.Looting.InstigatorInventory.Container.GameObject.CompareTag("Player") ||
                !_lootingUiController.IsActive)
            {
                return;
            }

            _lootingUiController.CloseLootingPanel();
        }
    }
}
