/*
 * Tests that saving to a temp file and loading it back restores the scene's inventories.
 * SaveChangeLoad saves, applies a change, loads and deletes the file, so each test checks that the
 * load undid the change. Dump lists each stack as name, GUID and amount, sorted, so comparisons
 * ignore stack order but fail if items come back with new GUIDs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class SaveLoadTests : SceneTest
    {
        private void SaveChangeLoad(Action p_change)
        {
            string l_path = Path.GetTempFileName();
            _scene.Save.SaveGame(l_path);
            p_change();
            _scene.Save.LoadGame(l_path);
            File.Delete(l_path);
        }

        private static string Dump(IInventoryObjectManager p_inventory) =>
            string.Join(",", p_inventory.GetAllStacks().Select(x => $"{x.Item.Name}:{x.Item.GUID}:{x.Amount}").OrderBy(x => x));

        [Fact]
        public void LoadingRestoresTheInventoryAsSaved()
        {
            _scene.Start();
            string l_saved = Dump(PlayerInventory);

            SaveChangeLoad(() =>
            {
                PlayerInventory.Add(_scene.Sword);
                PlayerInventory.Remove(_scene.Apple);
            });

            Assert.Equal(l_saved, Dump(PlayerInventory));
        }

        [Fact]
        public void LoadingRemovesAndRebuildsStacksWhileLoadingAndSkipsUnsavableInventories()
        {
            _scene.Start();
            List<string> l_log = new List<string>();
            PlayerInventory.OnRemoveStack += x => l_log.Add($"-{x.Item.Name} {_scene.Save.IsLoadingGame}");
            PlayerInventory.OnAddStack += x => l_log.Add($"+{x.Item.Name} {_scene.Save.IsLoadingGame}");
            _scene.Save.OnPostGameplayLoad += () => l_log.Add($"loaded {_scene.Save.IsLoadingGame}");

            SaveChangeLoad(() =>
            {
                // The chest is marked unsavable before the load, so the load does not restore it
                // and it stays empty.
                ChestInventory.CanSaveObject = false;
                ChestInventory.RemoveAll();
            });

            // The load removes each saved player stack and then adds it back while IsLoadingGame
            // is true, and the post-load event fires only after the flag has been cleared.
            Assert.Equal(new[] { "-Apple True", "-Potion True", "+Apple True", "+Potion True", "loaded False" }, l_log);
            Assert.True(ChestInventory.IsEmpty);
        }

        [Fact]
        public void LoadingWithALockHeldCompletesAndClearsTheLock()
        {
            _scene.Start();
            string l_saved = Dump(PlayerInventory);
            UlongID l_apple = PlayerInventory.GetStack(_scene.Apple).Item.ID;
            // One apple is locked before saving, and after the load the inventory matches the
            // saved dump and the lock is gone.
            PlayerInventory.LockItem(l_apple, 1);

            SaveChangeLoad(() => { });

            Assert.Equal(l_saved, Dump(PlayerInventory));
            Assert.Equal(0, PlayerInventory.GetLockedAmount(l_apple));
        }

        [Fact]
        public void LoadedStacksSpoilAndMakeRoomForWhatTheyTurnInto()
        {
            _scene.Start();
            ChestInventory.Add(_scene.Apple, p_amount: 300);

            SaveChangeLoad(() => { });
            // After the load, advancing one frame with 1200f spoils every apple. The player's 2
            // apples become 2 rotten ones, and the 300 added to the chest are among its 303.
            _scene.RunFrames(1, 1200f);

            Assert.False(PlayerInventory.HasItem(_scene.Apple) || ChestInventory.HasItem(_scene.Apple));
            Assert.Equal(2, PlayerInventory.GetItemAmount(_scene.RottenApple));
            Assert.Equal(303, ChestInventory.GetItemAmount(_scene.RottenApple));
        }

        [Fact]
        public void DurableItemsComeBackWithTheirDurabilityAndStayRegistered()
        {
            _scene.Start();
            PlayerInventory.Add(_scene.Sword);
            IDurableItem l_old = (IDurableItem)PlayerInventory.GetStack(_scene.Sword).Item;
            l_old.TakeDurability(30f);

            // The 20 taken after saving is undone by the load, and the loaded item is a separate
            // instance, so damage later done to the old one leaves it at 70.
            SaveChangeLoad(() => l_old.TakeDurability(20f));
            IDurableItem l_loaded = (IDurableItem)PlayerInventory.GetStack(_scene.Sword).Item;
            l_old.TakeDurability(50f);

            Assert.Equal(70f, l_loaded.Durability);
            Assert.True(PlayerInventory.HasItem(_scene.Sword));
            // Using up the loaded sword's durability removes it from the inventory, so the loaded
            // item stays registered.
            l_loaded.TakeDurability(70f);
            Assert.False(PlayerInventory.HasItem(_scene.Sword));
        }
    }
}
