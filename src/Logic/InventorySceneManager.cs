using System;
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Effects.Logic;
using ElleLia.Core.Time.Data;
using ElleLia.Core.Time.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{
    /// <summary>
    /// Manager for inventory scene.
    /// </summary>
    internal class InventorySceneManager : LogicManager<ISceneContainer>, IInventorySceneManager
    {
        /// <summary>
        /// Scene-wide inventory settings; other managers read the overload effect from here.
        /// </summary>
        public InventorySceneConfigSO Config { get; }

        /// <summary>
        /// Main time manager.
        /// </summary>
        private readonly ITimeProjectManager _timeManger;

        /// <summary>
        /// Database with all items.
        /// </summary>
        private readonly ItemsDatabaseSO _itemsDatabase;

        /// <summary>
        /// Database with all item type definitions.
        /// </summary>
        private readonly ItemTypeDatabaseSO _itemTypesDatabase;

        /// <summary>
        /// List of all durable items over time.
        /// </summary>
        private readonly List<IDurableItem> _durableItemsOverTime;
        
        /// <summary>
        /// Durability to take.
        /// </summary>
        private float _durabilityToTakeOverTime;
        
        /// <summary>
        /// <para>Called when a stack moved from one inventory to another.</para>
        /// <para>IInventoryObjectManager - Instigator inventory manager.</para>
        /// <para>IInventoryObjectManager - Target inventory manager.</para>
        /// <para>ItemStack - Moved item.</para>
        /// </summary>
        public event Action<IInventoryObjectManager, IInventoryObjectManager, ItemStack> OnMoveItem;

        /// <summary>
        /// Looks up the time manager and both item databases from the project container once, at
        /// construction.
        /// </summary>
        public InventorySceneManager(ISceneContainer p_container, InventorySceneConfigSO p_config) : base(p_container)
        {
            Config = p_config;

            _timeManger = Container.Project.GetElement<ITimeProjectManager>();

            _itemsDatabase = Container.Project.Databases.GetElement<ItemsDatabaseSO>();
            _itemTypesDatabase = Container.Project.Databases.GetElement<ItemTypeDatabaseSO>();

            _durableItemsOverTime = new List<IDurableItem>();
        }

        /// <summary>
        /// Registers the overload effects controller, then subscribes to time events. It applies
        /// Normal mode right away so the per-tick durability loss is set before the first tick
        /// arrives.
        /// </summary>
        public void InitializeElement()
        {
            Container.GetElement<IEffectsSceneManager>().AddEffectsController(new OverloadEffectsController(Container, Config.OverloadEffect.Definition as OverloadEffectDefinitionSO));

            _timeManger.OnCustomTick += ProcessCustomTick;
            _timeManger.OnChangeTimeMode += ChangeTimeMode;

            ChangeTimeMode(TimeMode.Normal);
        }

        /// <summary>
        /// Unsubscribes the same two handlers that InitializeElement added.
        /// </summary>
        public void DisposeElement()
        {
            _timeManger.OnCustomTick -= ProcessCustomTick;
            _timeManger.OnChangeTimeMode -= ChangeTimeMode;
        }

        #region DURABLE ITEMS

        /// <summary>
        /// Processes custom over time tick from time manager.
        /// </summary>
        private void ProcessCustomTick()
        {
            // Indexed loop over the live list. An item added or removed from inside TakeDurability
            // changes Count during iteration.
            for (int x = 0; x < _durableItemsOverTime.Count; x++)
            {
                _durableItemsOverTime[x].TakeDurability(_durabilityToTakeOverTime);
            }
        }

        /// <summary>
        /// Handles time mode change.
        /// </summary>
        private void ChangeTimeMode(TimeMode p_timeMode)
        {
            // Durability lost per tick is the time scale multiplied by the tick interval. For
            // example, a scale of 2 with 0.5 between ticks takes 1 per tick.
            _durabilityToTakeOverTime = _timeManger.Config.GetTimeConfiguration(p_timeMode).Scale * _timeManger.Config.TimeBetweenTicks;
        }

        #endregion

        /// <summary>
        /// Moves an item from one inventory to another.
        /// </summary>
        public bool MoveItem(IInventoryObjectManager p_from, IInventoryObjectManager p_to, Item p_item, int p_amount)
        {
            // Copies the source stack with the requested amount, so the target receives a separate
            // stack object.
            ItemStack stack = new ItemStack(p_from.GetStack(p_item)) { Amount = p_amount };

            // The target is checked before anything is removed, so a refused move leaves both
            // inventories unchanged.
            if (!p_to.CanBeAdded(stack))
            {
                return false;
            }

            if (!p_from.Remove(p_item, p_amount))
            {
                return false;
            }

            // Adds and raises the event only after the source removal succeeds.
            p_to.Add(stack);
            OnMoveItem?.Invoke(p_from, p_to, stack);

            return true;
        }

        /// <summary>
        /// Adds durable item to list.
        /// </summary>
        public void AddDurableItemOverTime(IDurableItem p_durable)
        {
            // Only OverTime items are tracked. Other durability types are ignored silently.
            if (p_durable.DurabilityType != DurabilityType.OverTime)
            {
                return;
            }

            // The duplicate check keeps an item from losing durability twice per tick.
            if (!_durableItemsOverTime.Contains(p_durable))
            {
                _durableItemsOverTime.Add(p_durable);
            }
        }

        /// <summary>
        /// Removes item from list.
        /// </summary>
        public void RemoveDurableItemOverTime(IDurableItem p_durable)
        {
            // The same type filter as adding, so a non-OverTime item is never looked up.
            if (p_durable.DurabilityType != DurabilityType.OverTime)
            {
                return;
            }

            _durableItemsOverTime.Remove(p_durable);
        }
    }
}
