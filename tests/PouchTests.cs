/*
 * Tests the pouch scene manager, which collects items into a transaction and turns it into a pouch
 * object in the scene. Made finds pouches by their clone name and reads each one's inventory. It
 * is evaluated on every access, so it reflects pouches created since the last read. One test fills
 * a pouch through right-clicks in the inventory panel, and the other uses the transaction calls
 * directly to check creation, reuse and clearing.
 */
using System.Linq;
using ElleLia.VF.Example;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Pouches.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using ElleLia.VF.Items.Logic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class PouchTests : SceneTest
    {
        private IPouchesSceneManager Pouches => _scene.Scene.GetElement<IPouchesSceneManager>();

        private IInventoryObjectManager[] Made => GameObject.All.Where(x => x.name == "Pouch(Clone)").Select(_scene.Get<IInventoryObjectManager>).ToArray();

        [Fact]
        public void RightClicksThenClosingThePanelFillAPouch()
        {
            _scene.Start();
            PlayerInventory.Add(_scene.Apple, p_amount: 3);
            InventoryUIController l_panel = _scene.Panel<InventoryUIController>(ExampleScene.PLAYER_INVENTORY_PANEL);
            l_panel.ShowHidePanel(true);
            RightClickApple(l_panel);
            RightClickApple(l_panel);
            // Closing the panel resolves the pouch. The player starts with 2 apples and gains 3 to
            // hold 5, and two right-clicks move 2 into the pouch, leaving 3.
            l_panel.ShowHidePanel(false);

            IInventoryObjectManager l_pouch = Assert.Single(Made);
            Assert.Equal(2, l_pouch.GetItemAmount(_scene.Apple));
            Assert.Equal(3, PlayerInventory.GetItemAmount(_scene.Apple));
            Vector3 l_position = l_pouch.Container.GameObject.transform.position;
            // The pouch is expected to spawn at (0, 1.7, 1).
            Assert.Equal((0f, 1.7f, 1f), (l_position.x, l_position.y, l_position.z));
        }

        private void RightClickApple(InventoryUIController p_panel)
        {
            // The slot is found by matching the item ID's Uint1 to the apple scheme's element ID,
            // and First throws if no apple slot is shown.
            p_panel.OrderedSlots.First(x => x.ItemStack.Item.ID.Uint1 == _scene.Apple.ElementID.Value)
                .OnPointerClick(new PointerEventData { button = PointerEventData.InputButton.Right });
        }

        [Fact]
        public void TransactionWithoutPouchMakesOneWhenResolved()
        {
            _scene.Start();
            Pouches.ResolveTransaction();
            // The default call leaves one pouch that stays empty, which is why Made holds a single
            // pouch before the sword transaction is resolved.
            Pouches.CreateOrGetTransaction();
            Pouches.ResolveTransaction();
            // With false no pouch is created yet, and the later default call returns the same open
            // transaction without creating another.
            ItemsTransaction l_transaction = Pouches.CreateOrGetTransaction(false);
            l_transaction.Add(_scene.Sword.CreateEntityInstance(_scene.Scene, 0));
            Assert.Same(l_transaction, Pouches.CreateOrGetTransaction());
            Assert.Single(Made);

            Pouches.ResolveTransaction();

            // Resolving creates a second pouch holding the one sword, while the first pouch still
            // holds none.
            Assert.Equal(new[] { 0, 1 }, Made.Select(x => x.GetItemAmount(_scene.Sword)));
            Assert.Empty(l_transaction.ItemsStacks);
            // Once resolved, the transaction is empty and the next call opens a new one.
            ItemsTransaction l_open = Pouches.CreateOrGetTransaction(false);
            Assert.NotSame(l_transaction, l_open);
            l_open.Add(_scene.Sword.CreateEntityInstance(_scene.Scene, 0));
            // Unloading the scene clears the stacks of a transaction that is still open.
            _scene.Unload();
            Assert.Empty(l_open.ItemsStacks);
        }
    }
}
