/*
 * Tests quest nodes against the example scene's player. Node creates a node asset, writes its
 * private serialized fields by name and sets its objective to a localized string from the Quests
 * table. Start hooks OnProcess to the shared counter before calling Initialize and then Enable, so
 * processing during enabling is counted. Use consumes a stack through the player's item-usage
 * manager. RoundTrip saves a node into a register, writes it and reads it back, so Load can be
 * checked without a file.
 */
using System.IO;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.Quests.Logic;
using ElleLia.Core.Save.Logic;
using ElleLia.Core.UI.Logic;
using ElleLia.VF.Example;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Presentation;
using UnityEngine;
using UnityEngine.Localization;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class QuestNodeTests : SceneTest
    {
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so this counter starts at 0 every
        /// time.
        /// </summary>
        private int _processed;

        private ObjectContainer P => _scene.Player.GetComponent<ObjectContainer>();

        private static T Node<T>(string p_key, params (string, object)[] p_fields) where T : QuestNode
        {
            T l_node = ScriptableObject.CreateInstance<T>();
            SerializedFields.Set(l_node, "_objective", new LocalizedString("Quests", p_key));
            foreach ((string l_name, object l_value) in p_fields)
            {
                SerializedFields.Set(l_node, l_name, l_value);
            }
            return l_node;
        }

        private T Start<T>(T p_node) where T : QuestNode
        {
            p_node.OnProcess += _ => _processed++;
            p_node.Initialize(P);
            p_node.Enable(P);
            return p_node;
        }

        private void Use(ItemSchemeSO p_scheme) =>
            _scene.Get<IItemUsageObjectManager>(_scene.Player).UseItemFromInventory(PlayerInventory.GetStack(p_scheme));

        private static ILoadRegisterController RoundTrip(QuestNode p_node)
        {
            SaveRegister l_register = new SaveRegister("quest");
            p_node.Save(l_register);
            return SaveRegister.Read(l_register.Write());
        }

        [Fact]
        public void CollectingTheItemProcessesGetItemNode()
        {
            _scene.Start();
            GetItemQuestNode l_node = Start(Node<GetItemQuestNode>("get_item", ("_itemScheme", _scene.Sword), ("_amount", 2)));

            PlayerInventory.Add(_scene.Sword, p_amount: 2);

            // Collecting the full amount processes the node once, and the objective shows [2/2].
            Assert.Equal(1, _processed);
            Assert.Equal("Collect Sword [2/2]", l_node.GetObjectiveText());
        }

        [Fact]
        public void GetItemNodeCountsHeldItemsAtEnableCapsTheCountAndIgnoresOtherChanges()
        {
            _scene.Start();
            // The player already holds 2 apples when the node is enabled, so it processes at once
            // and shows [1/1] because the count is capped at the target.
            GetItemQuestNode l_node = Start(Node<GetItemQuestNode>("get_item", ("_itemScheme", _scene.Apple), ("_amount", 1)));
            int l_updates = 0;
            l_node.OnUpdate += _ => l_updates++;
            // A sword change raises no update, and after Disable a new apple is ignored, so no
            // updates are counted.
            PlayerInventory.Add(_scene.Sword);
            l_node.Disable(P);
            PlayerInventory.Add(_scene.Apple);

            Assert.Equal((1, 0), (_processed, l_updates));
            Assert.Equal("Collect Apple [1/1]", l_node.GetObjectiveText());
        }

        [Fact]
        public void LootableGuidNodeProcessesWhenTheChestHoldsEveryItem()
        {
            _scene.Start();
            LootableGuidQuestNode l_node = Start(Node<LootableGuidQuestNode>("lootable",
                ("_lootableGuid", _scene.Chest.GetComponent<ObjectContainer>().Guid),
                ("_items", new[] { new InspectorItem { ItemReference = ExampleScene.Reference(_scene.Coin, 1) }, new InspectorItem { ItemReference = ExampleScene.Reference(_scene.Bottle, 1) } })));
            // The coin is already in the chest, so it is shown struck through with <s>, while the
            // bottle is still missing.
            Assert.Equal("Loot Chest: <s>- Coin [1/1]</s>\n- Old bottle [0/1]\n", l_node.GetObjectiveText());
            Assert.Equal(0, _processed);

            ChestInventory.Add(_scene.Bottle);
            IInteractionObjectManager l_interaction = _scene.Get<IInteractionObjectManager>(_scene.Player);
            l_interaction.Select(_scene.Get<ILootableObjectManager>(_scene.Chest));
            l_interaction.Interact();
            _scene.RunFrames(50);
            // Looting the chest and then closing the looting panel is what makes the node notice
            // the full chest and process once.
            _scene.Panel<LootingUIController>(CommonNames.PLAYER_SCREEN_UI).CloseLootingPanel();
            _scene.RunFrames(50);

            Assert.Equal(1, _processed);
            Assert.Contains("<s>- Old bottle [1/1]</s>", l_node.GetObjectiveText());
        }

        [Fact]
        public void UseItemNodeCountsOnlyItsItemUsedAfterEnable()
        {
            _scene.Start();
            UseItemQuestNode l_node = Node<UseItemQuestNode>(null, ("_itemScheme", _scene.Apple), ("_amount", 1));
            // An apple used before Start and a potion used after it are both ignored.
            Use(_scene.Apple);
            Start(l_node);
            Use(_scene.Potion);
            Assert.Equal("Use Apple [0/1]", l_node.GetObjectiveText());

            Use(_scene.Apple);

            Assert.Equal(1, _processed);
            Assert.Equal("Use Apple [1/1]", l_node.GetObjectiveText());
        }

        [Fact]
        public void ItemLogicNodeAddsOrRemovesThenContinuesButNotWhileLoading()
        {
            ObjectContainer l_npc = new GameObject("Npc").AddComponent<ObjectContainer>();
            _scene.Start();
            InventoryItemLogicNode l_node = ScriptableObject.CreateInstance<InventoryItemLogicNode>();
            SerializedFields.Set(l_node, "_itemReference", ExampleScene.Reference(_scene.Apple, 2));
            l_node.OnProcess += _ => _processed++;
            // Adding 2 apples to the player's 2 makes 4, and with _addItem false the node removes
            // 2 again. Running it on the NPC leaves the player's apples unchanged but still counts
            // as processed, giving 3.
            l_node.Execute(P);
            Assert.Equal(4, PlayerInventory.GetItemAmount(_scene.Apple));
            SerializedFields.Set(l_node, "_addItem", false);
            l_node.Execute(P);
            l_node.Execute(l_npc);
            Assert.Equal((2, 3), (PlayerInventory.GetItemAmount(_scene.Apple), _processed));

            string l_path = Path.GetTempFileName();
            _scene.Save.SaveGame(l_path);
            // Every stack the load rebuilds fires this handler, and the unchanged counts show that
            // the node does nothing while a game is loading.
            PlayerInventory.OnAddStack += _ => l_node.Execute(P);
            _scene.Save.LoadGame(l_path);
            File.Delete(l_path);

            Assert.Equal((2, 3), (PlayerInventory.GetItemAmount(_scene.Apple), _processed));
        }

        [Fact]
        public void QuestNodesSaveAndLoadTheirState()
        {
            _scene.Start();
            UseItemQuestNode l_use = Start(Node<UseItemQuestNode>(null, ("_itemScheme", _scene.Apple), ("_amount", 2)));
            Use(_scene.Apple);
            UseItemQuestNode l_loadedUse = Node<UseItemQuestNode>(null, ("_itemScheme", _scene.Apple), ("_amount", 2));
            GetItemQuestNode l_loadedGet = Node<GetItemQuestNode>("get_item", ("_itemScheme", _scene.Apple));

            // The loaded node keeps the saved use count of 1 of 2.
            l_loadedUse.Load(RoundTrip(l_use));
            // The saved node has no item but a target of 5, and the loaded node keeps its apple
            // scheme, takes 5 from the save and counts the 1 apple left after the earlier use.
            l_loadedGet.Load(RoundTrip(Node<GetItemQuestNode>("get_item", ("_amount", 5))));
            Start(l_loadedGet);

            Assert.Equal("Use Apple [1/2]", l_loadedUse.GetObjectiveText());
            Assert.Equal("Collect Apple [1/5]", l_loadedGet.GetObjectiveText());
        }
    }
}
