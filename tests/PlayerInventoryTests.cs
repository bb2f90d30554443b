/*
 * Tests the player inventory's pickup notifications on the console and the handling of items bound
 * to the player.
 */
using System;
using System.IO;
using ElleLia.VF.Items.Inventory.Logic;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class PlayerInventoryTests : SceneTest
    {
        [Fact]
        public void AddPrintsPickupUnlessMuted()
        {
            _scene.Start();
            // The cast is needed because MuteNotifications is only called on the concrete class.
            var l_player = (InventoryPlayerManager)PlayerInventory;
            TextWriter l_out = Console.Out;
            StringWriter l_log = new StringWriter();
            Console.SetOut(l_log);
            l_player.Add(_scene.Apple, p_amount: 3);
            l_player.Remove(_scene.Apple);
            l_player.MuteNotifications();
            l_player.Add(_scene.Sword);
            Console.SetOut(l_out);

            // Only the first pickup is printed, because the removal prints nothing and the sword
            // is added after muting.
            Assert.Equal("Notification: Picked up Apple x3", l_log.ToString().Trim());
        }

        [Fact]
        public void BoundItemsStayWithoutWeightCap()
        {
            // Binding is set on the item data before the scene starts.
            _scene.Potion.Data.BoundToPlayer = true;
            _scene.Sword.Data.BoundToPlayer = true;
            _scene.Start();

            // Twenty swords are accepted, which shows there is no weight cap here.
            Assert.True(PlayerInventory.Add(_scene.Sword, p_amount: 20));
            // RemoveAll keeps the bound sword and potion but clears the unbound apple.
            PlayerInventory.RemoveAll();
            Assert.Equal(20, PlayerInventory.GetItemAmount(_scene.Sword));
            Assert.True(PlayerInventory.HasItem(_scene.Potion));
            Assert.False(PlayerInventory.HasItem(_scene.Apple));
        }
    }
}
