/*
 * Checks the scene-wide inventory manager in two areas: moving an item between the player and
 * chest inventories, and wearing registered durable items down over time. Move results are read
 * back from both inventories and from the OnMoveItem event. Wear is driven by running frames
 * through the scene and switching the time mode. Finally the scene is unloaded, after which
 * registered items must stop wearing.
 */
using ElleLia.Core.Time.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class InventorySceneTests : SceneTest
    {
        private IInventorySceneManager Manager => _scene.Scene.GetElement<IInventorySceneManager>();

        [Fact]
        public void MoveItemMovesOrLeavesBoth()
        {
            _scene.Start();
            var l_player = PlayerInventory;
            var l_chest = ChestInventory;
            Item l_potion = l_player.GetStack(_scene.Potion).Item;
            object[] l_moved = null;
            // The handler stores the source, the target and the moved item in that order, so the
            // next assert compares all three.
            Manager.OnMoveItem += (f, t, s) => l_moved = new object[] { f, t, s.Item };

            Assert.True(Manager.MoveItem(l_player, l_chest, l_potion, 1));
            Assert.Equal(new object[] { l_player, l_chest, l_potion }, l_moved);
            Assert.False(l_player.HasItem(_scene.Potion));
            l_player.Data.SetRestrictedCategories(true, _scene.Food);
            // With the player's categories restricted using the food category, moving the potion
            // back fails. The potion stays in the chest and the player gains nothing.
            Assert.False(Manager.MoveItem(l_chest, l_player, l_potion, 1));
            Assert.True(l_chest.HasItem(l_potion));
            Assert.False(l_player.HasItem(_scene.Potion));
        }

        [Fact]
        public void OverTimeItemsWearOnTicksByTimeMode()
        {
            // Both durability settings are changed before Start, so the scene creates its items
            // with them.
            _scene.Sword.Durability.DurabilityType = DurabilityType.OverTime;
            _scene.Bottle.Durability.HasDurability = true;
            _scene.Start();
            var l_player = PlayerInventory;
            l_player.Add(_scene.Sword, p_amount: 2);
            l_player.Add(_scene.Bottle);
            ItemStack[] l_swords = l_player.GetStacks(_scene.Sword);
            var l_first = (IDurableItem)l_swords[0].Item;
            var l_second = (IDurableItem)l_swords[1].Item;
            var l_bottle = (IDurableItem)l_player.GetStack(_scene.Bottle).Item;
            Manager.AddDurableItemOverTime(l_first);
            // The first sword is registered twice and the second once, yet both end the 50 frames
            // at 99: the second keeps that 99 once removed. A duplicate registration does not
            // double the wear.
            Manager.AddDurableItemOverTime(l_first);
            Manager.AddDurableItemOverTime(l_second);
            Manager.AddDurableItemOverTime(l_bottle);

            _scene.RunFrames(50);
            Assert.Equal(99f, l_first.Durability);
            // The bottle is registered too but keeps its full 100.
            Assert.Equal(100f, l_bottle.Durability);
            Manager.RemoveDurableItemOverTime(l_second);
            _scene.Time.ChangeTimeMode(TimeMode.Fast);
            // In fast mode, one frame with a step of 25 wears out the still-registered first
            // sword, so only the second sword's stack remains. The removed second sword stays at
            // 99.
            _scene.RunFrames(1, 25f);
            Assert.Equal(99f, l_second.Durability);
            Assert.Same(l_second, Assert.Single(l_player.GetStacks(_scene.Sword)).Item);

            // Unloaded, the scene no longer wears its items.
            Manager.AddDurableItemOverTime(l_second);
            _scene.Unload();
            _scene.RunFrames(1, 1f);
            // Even a direct tick of the time element after the unload leaves the durability at 99.
            _scene.Time.TickElement();
            Assert.Equal(99f, l_second.Durability);
        }
    }
}
