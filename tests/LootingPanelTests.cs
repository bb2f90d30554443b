/*
 * Tests the looting screen that opens when the chest is looted. It covers take-all, the amount
 * box, dragging stacks between the two inventory views, NPC looting and the standalone amount
 * window. Open starts the scene, loots with the player or a given object, and runs 30 frames so
 * the opening finishes before the screen is used. Slots are found by item scheme in either the
 * chest view or the player view of the looting screen. Element 3 of the looting panel holds the
 * amount box with its slider and buttons.
 */
using System.Linq;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Input.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Example;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using ElleLia.VF.Movement.Logic;
using ElleLia.VF.UI.Presentation;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class LootingPanelTests : SceneTest
    {
        private LootingUIController Looting => _scene.Panel<LootingUIController>(CommonNames.PLAYER_SCREEN_UI);

        private UiInputLayout Input => _scene.Scene.GetElement<IInputSceneManager>().UiInputLayout;

        private void Open(GameObject p_who = null)
        {
            _scene.Start();
            Loot(p_who ?? _scene.Player);
            _scene.RunFrames(30);
        }

        private void Loot(GameObject p_who)
        {
            IInteractionObjectManager l_hand = _scene.Get<IInteractionObjectManager>(p_who);
            l_hand.Select(_scene.Get<ILootableObjectManager>(_scene.Chest));
            l_hand.Interact();
        }

        private static T Ref<T>(PanelController p_panel, int p_element, string p_name) where T : Component =>
            p_panel.PanelReferences.PanelElements[p_element].GetReference<T>(p_name);

        private InventorySlot Slot(ItemSchemeSO p_scheme, string p_panel = "LootingChestInventory") =>
            (InventorySlot)_scene.Panel<InventoryUIController>(p_panel).OrderedSlots.First(x => x.ItemStack?.Item.Scheme == p_scheme);

        [Fact]
        public void TakeAllEmptiesTheChestAndClosesThePanel()
        {
            // Looting an empty chest is turned off, so taking everything also ends the looting.
            SerializedFields.Set(_scene.ChestConfig, "_canBeLootedIfEmpty", false);
            Open();
            IMovementPlayerManager l_movement = _scene.Get<IMovementPlayerManager>(_scene.Player);
            HUDPanelController l_hud = _scene.Panel<HUDPanelController>();
            Assert.True(Looting.IsActive);
            Assert.False(l_hud.IsActive);
            // While looting, the HUD is hidden and the camera cannot turn.
            Assert.False(l_movement.TryRotateCamera());
            Looting.OpenLootingPanel(null);

            Input.LootingTakeAll.Perform();
            Assert.True(ChestInventory.IsEmpty);
            // The player gets all 11 coins and the chest is left empty. The screen closes, the HUD
            // returns, the camera turns again and the chest has no looting.
            Assert.Equal(11, PlayerInventory.GetItemAmount(_scene.Coin));
            Assert.False(Looting.IsActive);
            Assert.True(l_hud.IsActive);
            Assert.True(l_movement.TryRotateCamera());
            Assert.Null(_scene.Get<LootableObjectManager>(_scene.Chest).Looting);

            int l_emptied = 0;
            _scene.Get<LootableObjectManager>(_scene.Chest).OnLootableEmptied += () => l_emptied++;
            ChestInventory.Add(_scene.Coin);
            _scene.RunFrames(30);
            Loot(_scene.Player);
            ChestInventory.RemoveAll();
            // Emptying the chest while it is being looted raises the emptied event once.
            Assert.Equal(1, l_emptied);
        }

        [Fact]
        public void AmountBoxMovesTheChosenAmount()
        {
            Open();
            Button Box(string p_name) => Ref<Button>(Looting, 3, p_name);
            Slider l_slider = Ref<Slider>(Looting, 3, "Slider");
            PointerEventData l_click = new PointerEventData();

            Slot(_scene.Coin).OnPointerClick(l_click);
            Input.LootingTakeAll.Perform();
            // Take-all while the amount box is open moves nothing, so the 11 coins stay.
            Assert.Equal(11, ChestInventory.GetItemAmount(_scene.Coin));
            l_slider.value = 4;
            Box("Confirm").onClick.Invoke();
            // With the slider at 4, confirming moves 4 coins out and leaves 7.
            Assert.Equal(7, ChestInventory.GetItemAmount(_scene.Coin));

            Slot(_scene.Coin).OnPointerClick(l_click);
            l_slider.value = 3;
            Box("Cancel").onClick.Invoke();
            Slot(_scene.Coin).OnPointerClick(l_click);
            l_slider.value = 0;
            Box("Confirm").onClick.Invoke();
            // Cancel at 3 and Confirm at 0 both move nothing.
            Assert.Equal(7, ChestInventory.GetItemAmount(_scene.Coin));

            Slot(_scene.Sword).OnPointerClick(l_click);
            // A single sword moves straight to the player without the amount box.
            Assert.Equal(1, PlayerInventory.GetItemAmount(_scene.Sword));
        }

        [Fact]
        public void AmountBoxConfirmedAsOpenedMovesTheWholeStack()
        {
            Open();
            Slot(_scene.Coin).OnPointerClick(new PointerEventData());
            // Closing the screen with the coin box open drops that box, so the coins are still 11
            // at the end.
            Looting.CloseLootingPanel();
            _scene.RunFrames(30);
            Loot(_scene.Player);
            _scene.RunFrames(30);
            Slot(_scene.Apple, "LootingPlayerInventory").OnPointerClick(new PointerEventData());
            // Confirming the untouched box moves the whole stack of 2 apples, so the chest holds
            // 5.
            Ref<Button>(Looting, 3, "Confirm").onClick.Invoke();
            Assert.False(PlayerInventory.HasItem(_scene.Apple));
            Assert.Equal(5, ChestInventory.GetItemAmount(_scene.Apple));
            Assert.Equal(11, ChestInventory.GetItemAmount(_scene.Coin));
        }

        [Fact]
        public void DropMovesTheStackWithinTheSpace()
        {
            Open();
            // The player holds 502 apples and the chest 3.
            PlayerInventory.Add(_scene.Apple, p_amount: 500);
            Slot(_scene.Apple, "LootingPlayerInventory").OnBeginDrag(new PointerEventData());
            ((IDropHandler)_scene.Panel<InventoryUIController>("LootingChestInventory").InventoryDropArea).OnDrop(new PointerEventData());
            // The drop moves 476 apples, as many as the chest takes, leaving 479 in the chest and
            // 26 with the player.
            Assert.Equal(479, ChestInventory.GetItemAmount(_scene.Apple));
            Assert.Equal(26, PlayerInventory.GetItemAmount(_scene.Apple));
        }

        [Fact]
        public void NpcLootingOpensNothing()
        {
            GameObject l_npc = new GameObject("Npc");
            l_npc.AddComponent<ObjectContainer>();
            l_npc.AddComponent<InventoryObjectInstaller>();
            l_npc.AddComponent<InteractionObjectInstaller>();
            // An NPC with an inventory starts the chest's looting, but the player's looting screen
            // stays hidden.
            Open(l_npc);
            Assert.NotNull(_scene.Get<LootableObjectManager>(_scene.Chest).Looting);
            Assert.False(Looting.IsActive);
        }

        [Fact]
        public void AmountWindowShowsTheStack()
        {
            _scene.Apple.Data.Weight = 2.349f;
            _scene.Start();
            PlayerInventory.Add(_scene.Apple, p_amount: 3);
            AmountWindowUIController l_window = _scene.Panel<AmountWindowUIController>("AmountWindow");
            string Text(int p_element, string p_name) => Ref<TextMeshProUGUI>(l_window, p_element, p_name).text;
            int l_accepted = 0, l_cancelled = 0;
            l_window.ShowHidePanel(true);
            // The window is filled from the player's apple slot. Its stack is 5 after the 3 added
            // to the 2 held, which matches the maximum shown.
            l_window.SetAmountPanel(new InventorySlotInfo { Slot = Slot(_scene.Apple, ExampleScene.PLAYER_INVENTORY_PANEL) }, () => l_accepted++, () => l_cancelled++);

            // The 2.349 weight is shown as 2.34, cut to hundredths.
            Assert.Equal(new[] { "Apple", "3", "2.34 (lbs)", "0", "2", "5" },
                new[] { Text(1, "Item Name"), Text(1, "Silver Text"), Text(1, "Weight Text"), Text(3, "Min"), Text(3, "Current"), Text(3, "Max") });
            Assert.Same(_scene.Apple.Data.Icon, Ref<Image>(l_window, 1, "Item Icon").sprite);
            Ref<Slider>(l_window, 2, "Slider").value = 1f;
            // The slider at 1 gives the full 5.
            Assert.Equal(5, l_window.CurrentAmount);
            Ref<Button>(l_window, 4, "Accept").onClick.Invoke();
            Ref<Button>(l_window, 4, "Cancel").onClick.Invoke();
            l_window.ShowHidePanel(false);
            l_window.ShowHidePanel(true);
            Ref<Button>(l_window, 4, "Accept").onClick.Invoke();
            // Accept and Cancel each count once. After hiding and showing the window, Accept adds
            // no further count.
            Assert.Equal((1, 1), (l_accepted, l_cancelled));
        }
    }
}
