/*
 * Extends the object inventory manager for the player. It drops the weight limit, marks
 * player-bound items as bound and posts pick-up notifications. InitializeElement subscribes to the
 * base stack events and then binds items in stacks already in the lookup. DisposeElement removes
 * both handlers. Notifications appear only for positive amounts, and not while muted or while a
 * game is loading.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Logic;
using ElleLia.VF.Notification.Logic;
using ElleLia.VF.Save.Logic;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Manager for player inventory.
    /// </summary>
    public class InventoryPlayerManager : InventoryObjectManager
    {
        /// <summary>
        /// Additional data for player inventory manager.
        /// </summary>
        private readonly InventoryPlayerData _data;
        
        private readonly INotificationSceneManager _notificationManager;
        private readonly ISaveProjectManager _saveManager;

        private bool _muteNotifications;
        
        /// <summary>
        /// Reports that the player inventory has no maximum weight.
        /// </summary>
        public override bool HasMaxWeight => false;

        public InventoryPlayerManager(IObjectContainer p_container, InventoryObjectData p_data, InventoryPlayerData p_playerData) : base(p_container, p_data)
        {
            _data = p_playerData;
            
            // Both managers are fetched once here. Container is already set by the base
            // constructor.
            _notificationManager = Container.Scene.GetElement<INotificationSceneManager>();
            _saveManager = Container.Scene.Project.GetElement<ISaveProjectManager>();
        }

        public override void InitializeElement()
        {
            base.InitializeElement();

            OnAddStack += AddStackHandler;
            OnUpdateStack += UpdateStackHandler;

            // Stacks already in the lookup at this point never passed through AddStackHandler, so
            // their items are bound in one pass here.
            TryBoundItemsFromLookup();
        }

        public override void DisposeElement()
        {
            base.DisposeElement();

            OnAddStack -= AddStackHandler;
            OnUpdateStack -= UpdateStackHandler;
        }

        /// <summary>
        /// Sets the flag that PrintNotification reads. Notifications are only held back until
        /// UnmuteNotifications is called and are not queued.
        /// </summary>
        public void MuteNotifications()
        {
            _muteNotifications = true;
        }

        public void UnmuteNotifications()
        {
            _muteNotifications = false;
        }
        
        /// <summary>
        /// Every stack passes the weight condition for the player.
        /// </summary>
        protected override bool CanAddStackWeightCondition(ItemStack p_stack)
        {
            return true;
        }
        
        /// <summary>
        /// Handles adding stack manually.
        /// </summary>
        private void AddStackHandler(ItemStack p_itemStack)
        {
            TryBoundItemFromStack(p_itemStack);
            // The whole stack amount counts as added. An empty stack with amount 0 prints nothing.
            PrintNotification(p_itemStack, p_itemStack.Amount);
        }

        /// <summary>
        /// Handles removing stack manually.
        /// </summary>
        private void RemoveStackHandler(ItemStack p_itemStack)
        {
            PrintNotification(p_itemStack, -p_itemStack.Amount);
        }

        /// <summary>
        /// Handles stack update.
        /// </summary>
        private void UpdateStackHandler(ItemStack p_itemStack, int p_difference)
        {
            // The difference decides the output. A stack going from 3 to 5 gives 2 and prints.
            // Going from 5 to 3 gives -2 and returns silently.
            PrintNotification(p_itemStack, p_difference);
        }

        /// <summary>
        /// Prints notification with which item was updated and what amount of it was added/removed.
        /// </summary>
        /// <param name="p_amount">Positive means adding.</param>
        private void PrintNotification(ItemStack p_itemStack, int p_amount)
        {
            // Zero or negative amounts, muted state and an ongoing game load all stop the
            // notification before any text is fetched.
            if (p_amount <= 0 || _muteNotifications || _saveManager.IsLoadingGame)
            {
                return;
            }
            
            // Only positive amounts get past the guard, so the pick-up text is the only one used
            // here.
            var message = _data.PickedUpNotification.GetLocalizedString();
            
            _notificationManager.Print(new ItemsNotification(message, p_itemStack.Item, p_amount));
        }

        /// <summary>
        /// Tries to bound items from lookup (when player loads game mostly).
        /// </summary>
        private void TryBoundItemsFromLookup()
        {
            // The lookup holds collections of stacks, and both levels are walked.
            foreach (var data in ItemStacksLookup.Values)
            {
                foreach (var stack in data.Values)
                {
                    TryBoundItemFromStack(stack);
                }
            }
        }

        /// <summary>
        /// Tries to bound item from stack.
        /// </summary>
        private void TryBoundItemFromStack(ItemStack p_itemStack)
        {
            // Bounded is only ever set to true here and is never cleared.
            if (p_itemStack.Item.BoundToPlayer)
            {
                p_itemStack.Item.Bounded = true;
            }
        }
    }
}
