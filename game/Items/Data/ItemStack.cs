using System;
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Save.Logic;
using ElleLia.Core.Time.Logic;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// An amount of one item, part of which may be locked, with the addons its scheme asks for.
    /// </summary>
    public class ItemStack
    {
        private readonly ISceneContainer _scene;
        private readonly List<IItemStackAddonController> _addons = new List<IItemStackAddonController>();

        public Item Item { get; }
        public int Amount { get; set; }
        /// <summary>
        /// Units reserved by some process; they cannot be removed.
        /// </summary>
        public int LockedAmount { get; set; }
        public int UnlockedAmount => Amount - LockedAmount;

        public ItemStack(ISceneContainer p_scene, Item p_item, int p_amount)
        {
            _scene = p_scene;
            Item = p_item;
            Amount = p_amount;

            PerishData l_perish = p_item.Scheme.Perish;
            if (l_perish.Perishes)
            {
                ITimeProjectManager l_time = p_scene.Project.GetElement<ITimeProjectManager>(false);
                _addons.Add(new PerishItemStackAddonController(l_time, this, l_perish));
            }
        }

        /// <summary>
        /// Copies the stack: same item and amount, own addons (a perishing one keeps the remaining time).
        /// </summary>
        public ItemStack(ItemStack p_other) : this(p_other._scene, p_other.Item, p_other.Amount)
        {
            if (TryGetAddon(out PerishItemStackAddonController l_perish) &&
                p_other.TryGetAddon(out PerishItemStackAddonController l_otherPerish))
            {
                l_perish.TimeLeft = l_otherPerish.TimeLeft;
            }
        }

        public IEnumerable<IItemStackAddonController> GetAddons() => _addons;

        public bool TryGetAddon<T>(out T p_addon) where T : IItemStackAddonController
        {
            foreach (IItemStackAddonController l_addon in _addons)
            {
                if (l_addon is T l_typed)
                {
                    p_addon = l_typed;
                    return true;
                }
            }
            p_addon = default;
            return false;
        }

        /// <summary>
        /// Called when the stack leaves its inventory; stops its addons.
        /// </summary>
        public void OnDestroy()
        {
            foreach (IItemStackAddonController l_addon in _addons)
            {
                l_addon.OnDestroy();
            }
        }

        /// <summary>
        /// Writes item ID (0), GUID (1), amount (2) and durability or usage value (3).
        /// </summary>
        public void Save(ISaveRegisterController p_register, ItemsDatabaseSO p_database)
        {
            p_register.SetValue(0, Item.ID.Value);
            p_register.SetValue(1, Item.GUID.ToString());
            p_register.SetValue(2, Amount);

            if (Item is DurableItem l_durable)
            {
                p_register.SetValue(3, l_durable.Durability);
            }
            else if (Item is UsableItem l_usable)
            {
                p_register.SetValue(3, l_usable.UsageValue);
            }
        }

        /// <summary>
        /// Rebuilds a stack saved by <see cref="Save"/> (same GUID and values) and hands it to p_onLoaded.
        /// </summary>
        public static void CreateAndLoad(ILoadRegisterController p_register, ISceneContainer p_scene,
            ItemsDatabaseSO p_database, Action<ItemStack> p_onLoaded)
        {
            UlongID l_id = new UlongID(p_register.GetValue<ulong>(0));
            Item l_item = p_database.CreateEntityInstance(p_scene, l_id, p_register.GetValue<string>(1));
            if (l_item == null)
            {
                return;
            }

            if (l_item is DurableItem l_durable)
            {
                l_durable.Durability = p_register.GetValue<float>(3);
            }
            else if (l_item is UsableItem l_usable)
            {
                l_usable.UsageValue = p_register.GetValue<float>(3);
            }

            p_onLoaded(new ItemStack(p_scene, l_item, p_register.GetValue<int>(2)));
        }
    }
}
