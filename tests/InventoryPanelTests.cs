/*
 * Drives the player inventory panel of the example scene and checks that its slots and texts
 * follow inventory changes. Each test starts the scene, usually shows the panel, then reads the
 * slot count and named texts of the panel elements: element 3 holds "Weight" and element 2
 * "Silver". Weights are shown in hundredths, cut rather than rounded, and carry " / max" only when
 * a maximum exists. The last test rebinds the panel to the chest inventory and checks that the
 * player inventory no longer drives it.
 */
using System.Linq;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Example;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Pouches.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class InventoryPanelTests : SceneTest
    {
        /// <summary>
        /// Looked up by panel name on each access, so every read sees the panel the current scene
        /// built.
        /// </summary>
        private InventoryUIController Panel => _scene.Panel<InventoryUIController>(ExampleScene.PLAYER_INVENTORY_PANEL);

        /// <summary>
        /// Element 3 holds the weight text and element 2 the currency text in these tests.
        /// </summary>
        private string Text(int p_element, string p_name) => Panel.PanelReferences.PanelElements[p_element].GetReference<TextMeshProUGUI>(p_name).text;

        [Fact]
        public void SlotsAndWeightFollowTheInventory()
        {
            _scene.Start();
            Panel.ShowHidePanel(true);
            // The player starts with two stacks, so the shown panel has two slots.
            Assert.Equal(2, Panel.OrderedSlots.Count);

            PlayerInventory.Add(_scene.Sword, p_amount: 1);
            Assert.Equal(3, Panel.OrderedSlots.Count);
            // One sword brings the total to 4.9. Removing the potion drops it to 4.4, so the
            // potion stack counts for 0.5.
            Assert.Equal("4.9 / 50", Text(3, "Weight"));

            PlayerInventory.Remove(_scene.Potion);
            Assert.Equal(2, Panel.OrderedSlots.Count);
            Assert.Equal("4.4 / 50", Text(3, "Weight"));
        }

        [Fact]
        public void WeightTextsCutWithoutFloatError()
        {
            _scene.Start();
            Panel.ShowHidePanel(true);
            PlayerInventory.Add(_scene.Coin, p_amount: 5);
            PlayerInventory.Add(_scene.Sword);
            InventorySlot l_coins = (InventorySlot)Panel.OrderedSlots.First(x => x.ItemStack.Item.Scheme == _scene.Coin);
            // Five coins at 0.01 each must read 0.05 even though a float sum like that can land
            // just under 0.05, where cutting to hundredths would show 0.04.
            Assert.Equal("0.05", SerializedFields.Get<TextMeshProUGUI>(l_coins, "_weight").text);
            // The 4.9 of the starting items and one sword, plus the 0.05 of the coins.
            Assert.Equal("4.95 / 50", Text(3, "Weight"));
        }

        /// <summary>
        /// Binds the panel to an inventory and a maximum statistic, shows and hides it, and reads
        /// the weight text left from the showing.
        /// </summary>
        private string WeightOf(IInventoryObjectManager p_inventory, IStatistic p_max)
        {
            Panel.SetupController(p_inventory, p_max, null);
            Panel.ShowHidePanel(true);
            Panel.ShowHidePanel(false);
            return Text(3, "Weight");
        }

        [Fact]
        public void WeightTextShowsTheMaxItHas()
        {
            _scene.Start();
            // Emptying the chest first leaves exactly seven coins, which weigh 0.07.
            ChestInventory.RemoveAll();
            ChestInventory.Add(_scene.Coin, p_amount: 7);
            // The pouch is built from one coin instance with an amount of 7, so it weighs the same
            // 0.07.
            IInventoryObjectManager l_pouch = _scene.Scene.GetElement<IPouchesSceneManager>().CreatePouch(_scene.Coin.CreateEntityInstance(_scene.Scene, 0), 7);

            // 12.678 is cut to 12.67, not rounded to 12.68. With no statistic, the chest's own
            // maximum of 100 is shown. The pouch has no maximum weight, so it shows only its 0.07.
            Assert.Equal("0.07 / 12.67", WeightOf(ChestInventory, new Statistic(12.678f)));
            Assert.Equal("0.07 / 100", WeightOf(ChestInventory, null));
            Assert.Equal("0.07", WeightOf(l_pouch, null));
        }

        [Fact]
        public void SetupControllerMovesToAnotherInventory()
        {
            _scene.Start();
            // The slot objects of the player view are kept so the test can check that the panel
            // reuses them after rebinding.
            ItemSlot[] l_old = Panel.OrderedSlots.ToArray();
            ChestInventory.Add(_scene.Coin, p_amount: 3);
            // Selects the first slot so the test can see that rebinding clears the selection.
            l_old[0].OnPointerClick(new PointerEventData());

            Panel.SetupController(ChestInventory, null, null);
            Assert.Null(Panel.SelectedSlot);
            // These player changes come after the rebinding and must no longer reach the panel.
            // The chest change after them does.
            PlayerInventory.Add(_scene.Sword, p_amount: 1);
            PlayerInventory.Remove(_scene.Potion);
            ChestInventory.Add(_scene.Coin, p_amount: 1);

            // One slot for each stack held, counted by summing the counts over the values of the
            // chest's stack lookup.
            Assert.Equal(ChestInventory.ItemStacksLookup.Values.Sum(x => x.Count), Panel.OrderedSlots.Count);
            Assert.All(l_old, x => Assert.Contains(x, Panel.OrderedSlots));
            // After rebinding, the currency text shows the chest's coin amount.
            Assert.Equal(ChestInventory.GetItemAmount(_scene.Coin).ToString(), Text(2, "Silver"));
        }
    }
}
