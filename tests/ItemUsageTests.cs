/*
 * Tests item use by the player's usage manager, both on loose items and from the inventory. Health
 * is read from the player's exhaustible health statistic before and after each use. The potion
 * cases change the potion scheme's shared usable data between steps, and new potions read those
 * settings. Each case therefore runs on the settings left by the one before: restored statistics,
 * then durability, then cooldown, then passive.
 */
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Example;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using UnityEngine.EventSystems;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class ItemUsageTests : SceneTest
    {
        private IItemUsageObjectManager Usage => _scene.Get<IItemUsageObjectManager>(_scene.Player);

        private float Health => _scene.Get<IStatisticsObjectManager>(_scene.Player).GetExhaustibleStatistic(new UintID(ExampleScene.HEALTH_STAT_ID)).Value;

        /// <summary>
        /// A fresh usable instance made outside any inventory.
        /// </summary>
        private UsableItem New(ItemSchemeSO p_scheme) => (UsableItem)p_scheme.CreateEntityInstance(_scene.Scene, 0u);

        [Fact]
        public void ClickedAppleIsEatenWhileUsablesPanelShown()
        {
            _scene.Start();
            UsableItemsUIController l_usables = _scene.Panel<UsableItemsUIController>("UsableItems");
            // The apple's slot is taken from the player inventory panel, not from the usables
            // panel.
            ItemSlot l_apple = _scene.Panel<InventoryUIController>(ExampleScene.PLAYER_INVENTORY_PANEL).OrderedSlots.First(x => x.ItemStack.Item.Scheme == _scene.Apple);

            l_usables.ShowHidePanel(true);
            l_apple.OnPointerClick(new PointerEventData());
            // With the usables panel shown, the click eats one of the two apples and health
            // reaches 60.
            Assert.Equal(1, PlayerInventory.GetItemAmount(_scene.Apple));
            Assert.Equal(60f, Health);

            l_usables.ShowHidePanel(false);
            l_apple.OnPointerClick(new PointerEventData());
            // With the usables panel hidden, the click uses nothing and one apple stays.
            Assert.Equal(1, PlayerInventory.GetItemAmount(_scene.Apple));
        }

        [Fact]
        public void UseItemFollowsUsageType()
        {
            _scene.Start();
            string l_log = "";
            Usage.OnUsingItem += x => l_log += Health + ",";
            Usage.OnUsedItem += x => l_log += Health;
            UsableItem l_apple = New(_scene.Apple);
            Assert.True(Usage.UseItem(l_apple));
            // The using event logs health before the effect and the used event logs it after.
            // "40,60" means the apple raised health from 40 to 60.
            Assert.Equal("40,60", l_log);
            l_apple.UsageValue = 0f;
            // A usage value of 0 stops use, and health stays at 60.
            Assert.False(Usage.UseItem(l_apple));
            Assert.Equal(60f, Health);

            UsableData l_data = _scene.Potion.UsableData;
            l_data.RestoredStatistics = new[] { new ElleLia.Core.Statistics.Data.ExStatModifiersReference { ExStatID = new UintID(1u) } };
            // With this restored-statistic entry the potion cannot be used. The entry is cleared
            // again for the cases below.
            Assert.False(Usage.UseItem(New(_scene.Potion)));
            l_data.RestoredStatistics = null;

            l_data.UsageType = UsageType.Durability;
            UsableItem l_potion = New(_scene.Potion);
            // In durability mode, use fails until DurabilityTakenPerUse is set. At 0.6 a fresh
            // potion goes from 1 to 0.4, then to 0 rather than -0.2, and is then refused.
            Assert.False(Usage.UseItem(l_potion));
            l_data.DurabilityTakenPerUse = 0.6f;
            Assert.True(Usage.UseItem(l_potion));
            Assert.Equal(0.4f, l_potion.UsageValue, 3);
            Assert.True(Usage.UseItem(l_potion));
            Assert.Equal(0f, l_potion.UsageValue);
            Assert.False(Usage.UseItem(l_potion));

            l_data.UsageType = UsageType.Cooldown;
            l_potion = New(_scene.Potion);
            // In cooldown mode, use fails until a cooldown is set. With a cooldown of 1, a second
            // use right after the first is refused.
            Assert.False(Usage.UseItem(l_potion));
            l_data.Cooldown = 1f;
            Assert.True(Usage.UseItem(l_potion));
            Assert.False(Usage.UseItem(l_potion));
            // After three 0.25 steps the usage value reads 0. After a fourth step, 1 in all, the
            // potion can be used again.
            _scene.RunFrames(3, 0.25f);
            Assert.Equal(0f, l_potion.UsageValue);
            _scene.RunFrames(1, 0.25f);
            Assert.True(Usage.UseItem(l_potion));

            l_data.UsageType = UsageType.Passive;
            // Passive use succeeds on a fresh potion with no further setting.
            Assert.True(Usage.UseItem(New(_scene.Potion)));
        }

        [Fact]
        public void UseFromInventoryRemovesByUsageType()
        {
            _scene.Start();
            PlayerInventory.Add(_scene.Sword);
            // The sword cannot be used and stays in the inventory.
            Assert.False(Usage.UseItemFromInventory(PlayerInventory.GetStack(_scene.Sword)));
            Assert.True(PlayerInventory.HasItem(_scene.Sword));
            UsableData l_data = _scene.Potion.UsableData;
            l_data.RestoredStatistics = new[] { new ElleLia.Core.Statistics.Data.ExStatModifiersReference { ExStatID = new UintID(1u) } };
            // A failed potion use neither removes the potion nor leaves a bottle.
            Assert.False(Usage.UseItemFromInventory(PlayerInventory.GetStack(_scene.Potion)));
            Assert.False(PlayerInventory.HasItem(_scene.Bottle));
            l_data.RestoredStatistics = null;
            // A successful use removes the potion and leaves a bottle in its place.
            Assert.True(Usage.UseItemFromInventory(PlayerInventory.GetStack(_scene.Potion)));
            Assert.False(PlayerInventory.HasItem(_scene.Potion));
            Assert.True(PlayerInventory.HasItem(_scene.Bottle));

            l_data.UsageType = UsageType.Durability;
            l_data.DurabilityTakenPerUse = 0.6f;
            PlayerInventory.Add(_scene.Potion);
            // At 0.6 per use, the first use leaves 0.4 and the potion stays. The second use wears
            // it to 0 and it is removed.
            Usage.UseItemFromInventory(PlayerInventory.GetStack(_scene.Potion));
            Assert.True(PlayerInventory.HasItem(_scene.Potion));
            Usage.UseItemFromInventory(PlayerInventory.GetStack(_scene.Potion));
            Assert.False(PlayerInventory.HasItem(_scene.Potion));

            l_data.UsageType = UsageType.Cooldown;
            l_data.Cooldown = 1f;
            PlayerInventory.Add(_scene.Potion);
            // A cooldown use succeeds and keeps the potion in the inventory.
            Assert.True(Usage.UseItemFromInventory(PlayerInventory.GetStack(_scene.Potion)));
            Assert.True(PlayerInventory.HasItem(_scene.Potion));
        }
    }
}
