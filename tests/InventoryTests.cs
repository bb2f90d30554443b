/*
 * Exercises the player and chest inventories installed by the example scene. It covers adding and
 * merging stacks, category and weight limits, removal order, locks, currency and item wear. The
 * constructor strips the chest of its random loot, so the chest holds only what the test adds plus
 * any starting items. Stacks made by New are apple stacks built outside any inventory, and
 * AddWithGuid keeps each one as its own entry. This lets the tests follow particular stack objects
 * through adds, removes and locks.
 */
using System.Collections.Generic;
using ElleLia.VF.Example;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using UnityEngine;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class InventoryTests : SceneTest
    {
        // The chest starts without its random loot.
        public InventoryTests() => SerializedFields.Set(_scene.Chest.GetComponent<LootableObjectInstaller>(), "_loot", null);

        /// <summary>
        /// An apple stack of the given amount, built outside any inventory.
        /// </summary>
        private ItemStack New(int p_amount) => new ItemStack(_scene.Scene, _scene.Apple.CreateEntityInstance(_scene.Scene, 0u), p_amount);

        [Fact]
        public void PlayerInventoryInstalledByTheSceneHoldsAnAddedItem()
        {
            _scene.Start();

            Assert.True(PlayerInventory.Add(_scene.Sword, p_amount: 1));
            Assert.True(PlayerInventory.HasItem(_scene.Sword));
            Assert.Equal(1, PlayerInventory.GetItemAmount(_scene.Sword));
        }

        [Fact]
        public void ChestStartsWithItsItemsAndMerges()
        {
            // Three starting references: two swords, an empty reference and three apples.
            SerializedFields.Get<InventoryObjectData>(_scene.Chest.GetComponent<InventoryObjectInstaller>(), "_data").StartingItems.ItemsArray =
                new[] { ExampleScene.Reference(_scene.Sword, 2), new ItemReference(), ExampleScene.Reference(_scene.Apple, 3) };
            _scene.Start();
            int l_added = 0;
            ChestInventory.OnUpdateStack += (s, n) => l_added += n;

            // The two swords become two separate stacks.
            Assert.Equal(2, ChestInventory.GetStacks(_scene.Sword).Length);
            Assert.True(ChestInventory.Add(_scene.Apple, p_amount: 2));
            // The apples merge: the 2 added join the 3 in a single stack of 5.
            Assert.Equal(5, Assert.Single(ChestInventory.GetStacks(_scene.Apple)).Amount);
            // The update event is hooked after Start, so it reports only the 2 added here.
            Assert.Equal(2, l_added);
        }

        [Fact]
        public void AddKeepsGuidsCategoriesAndWeightInHundredths()
        {
            _scene.Start();
            var l_chest = ChestInventory;
            ItemStack l_own = New(1);
            l_chest.Add(_scene.Apple);
            l_chest.AddWithGuid(l_own);
            // Adding by item grows the stack holding that exact item to 3, not the apple stack
            // added first, so two apple stacks remain.
            l_chest.Add(l_own.Item, 2);
            Assert.Equal(3, l_own.Amount);
            Assert.Equal(2, l_chest.GetStacks(_scene.Apple).Length);

            l_chest.Data.SetRestrictedCategories(true, _scene.Food);
            // After the category restriction, the sword is refused.
            Assert.False(l_chest.Add(_scene.Sword));

            // 100 - 2 * 49.4 is 1.1999969 as a float: 2 more apples (0.2) fit on the 4 held.
            int l_failed = 0;
            l_chest.OnAddWeightConditionFailed += () => l_failed++;
            l_chest.OnGetMaxWeightModifier += () => -49.4f;
            l_chest.OnGetMaxWeightModifier += () => -49.4f;
            Assert.Equal(2, l_chest.GetSpaceFor(_scene.Apple));
            Assert.False(l_chest.Add(_scene.Apple, p_amount: 3));
            Assert.True(l_chest.Add(_scene.Apple, p_amount: 2));
            // After the two apples there is not one hundredth of weight left.
            Assert.False(l_chest.IsSpaceSufficient(0.01f));
            // The failed-weight event counts only the refused add of 3 apples. GetSpaceFor and
            // IsSpaceSufficient only ask and raise nothing.
            Assert.Equal(1, l_failed);
            l_chest.ForceIgnoreMaxWeight = true;
            // Ignoring the maximum lets one more apple in past the limit.
            Assert.True(l_chest.Add(_scene.Apple));
            // A pouch built from the prefab has no maximum weight at all.
            Assert.False(_scene.Scene.InstantiatePrefabForManager<IInventoryObjectManager>(_scene.PouchPrefab).HasMaxWeight);
        }

        [Fact]
        public void RemoveTakesSmallestUnlockedStacksNotBounded()
        {
            _scene.Start();
            var l_chest = ChestInventory;
            ItemStack l_big = New(5);
            l_chest.AddWithGuid(l_big);
            l_chest.AddWithGuid(New(2));
            var l_id = l_big.Item.ID;
            l_chest.LockItem(l_id, 3);

            // Seven apples sit in stacks of 5 and 2. With 3 locked, 4 are free, so removing 5
            // fails.
            Assert.False(l_chest.Remove(l_id, "", 5));
            // Removing 3 takes the smaller stack of 2 whole first, then 1 from the big stack,
            // which keeps 4.
            Assert.True(l_chest.Remove(l_id, "", 3));
            Assert.Same(l_big, Assert.Single(l_chest.GetStacks(l_id)));
            Assert.Equal(4, l_big.Amount);

            l_chest.Add(_scene.Sword);
            l_chest.GetStack(_scene.Sword).Item.Bounded = true;
            // RemoveAll leaves the bounded sword in place.
            l_chest.RemoveAll();
            Assert.True(l_chest.HasItem(_scene.Sword));
        }

        [Fact]
        public void LocksHoldOnlyUnlockedUnitsAndStayWhenTheRestIsRemoved()
        {
            _scene.Start();
            var l_chest = ChestInventory;
            ItemStack l_first = New(5), l_second = New(4);
            l_chest.AddWithGuid(l_first);
            var l_id = l_first.Item.ID;
            Assert.True(l_chest.LockItem(l_id, 4));
            // Locking 4 of 5 leaves 1 free, so locking 3 more fails.
            Assert.False(l_chest.LockItem(l_id, 3));

            l_chest.AddWithGuid(l_second);
            // With a second stack of 4, locking 2 fills the first stack to 5 locked and puts 1 on
            // the second.
            Assert.True(l_chest.LockItem(l_id, 2));
            Assert.Equal((5, 1), (l_first.LockedAmount, l_second.LockedAmount));
            // Unlocking 1 and then 5 clears all 6 locked units, so one more unlock fails.
            l_chest.UnlockItem(l_id, 1);
            l_chest.UnlockItem(l_id, 5);
            Assert.False(l_chest.UnlockItem(l_id, 1));
            Assert.Equal((0, 0), (l_first.LockedAmount, l_second.LockedAmount));

            List<string> l_events = new List<string>();
            l_chest.OnRemoveItems += (i, n) => l_events.Add($"removed {n}");
            l_chest.OnUpdateStack += (s, n) => l_events.Add($"updated {n}");
            l_chest.LockItem(l_id, 4);
            // With 4 locked on the first stack, 5 units are free: all 4 of the smaller second
            // stack and 1 of the first.
            Assert.True(l_chest.Remove(l_id, "", 5));
            Assert.Same(l_first, Assert.Single(l_chest.GetStacks(l_id)));
            Assert.Equal((4, 4), (l_first.Amount, l_first.LockedAmount));
            // The emptied second stack raises a removal of 4. The first stack then raises a
            // removal of 1 and an update of -1, in that order.
            Assert.Equal(new[] { "removed 4", "removed 1", "updated -1" }, l_events);
        }

        [Fact]
        public void CurrencyIsTheConfiguredItem()
        {
            _scene.Start();
            var l_chest = ChestInventory;
            l_chest.AddCurrencyAmount(5);
            // Currency is counted in coins: taking 6 of 5 is refused, and taking 2 leaves 3.
            Assert.False(l_chest.RemoveCurrencyAmount(6));
            Assert.True(l_chest.RemoveCurrencyAmount(2));
            Assert.Equal(3, l_chest.GetItemAmount(_scene.Coin));

            SerializedFields.Set(_scene.Config, "_currencyItemDefinition", null);
            // With the configured currency item cleared, there is nothing to count or add.
            Assert.Equal(0, l_chest.GetCurrencyAmount());
            Assert.False(l_chest.AddCurrencyAmount(1));
        }

        [Fact]
        public void WornOutItemsGoAndPerishedStacksTurn()
        {
            _scene.Start();
            var l_chest = ChestInventory;
            l_chest.Add(_scene.Sword, p_amount: 2);
            var l_sword = (DurableItem)l_chest.GetStack(_scene.Sword).Item;
            l_sword.TakeDurability(100f);
            // Taking 100 durability wears the sword out. It is gone from the inventory, cannot be
            // added back, and the other sword's stack is the only one left.
            Assert.False(l_chest.Add(l_sword));
            Assert.NotSame(l_sword, Assert.Single(l_chest.GetStacks(_scene.Sword)).Item);

            l_chest.Add(_scene.Apple, p_amount: 3);
            // One frame with a step of 600 turns all 3 apples into 3 rotten apples.
            _scene.RunFrames(1, 600f);
            Assert.False(l_chest.HasItem(_scene.Apple));
            Assert.Equal(3, l_chest.GetItemAmount(_scene.RottenApple));
        }
    }
}
