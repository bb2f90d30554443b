/*
 * Tests the chest as a lootable object: opening it through the player's interaction, refusals,
 * finishing, the prompt texts and the loot tables. Loot selects the chest with the player's
 * interaction manager, interacts only if the selection worked, and always runs one frame. Opening
 * takes frames: the opening event comes after 30 frames but not after 20, with the cover turned.
 * Several tests change chest config or installer fields through SerializedFields before Start, so
 * the scene is built with them.
 */
using System;
using System.IO;
using System.Linq;
using ElleLia.Core.Architecture.Logic;
using ElleLia.Core.UI.Data;
using ElleLia.VF.Example;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Interaction.Presentation;
using ElleLia.VF.Items.Inventory.Data;
using ElleLia.VF.Items.Inventory.Logic;
using TMPro;
using UnityEngine;
using Xunit;

namespace ElleLia.VF.Tests
{
    public class LootableTests : SceneTest
    {
        private LootableObjectManager Chest => _scene.Get<LootableObjectManager>(_scene.Chest);

        private IInteractionObjectManager Hand => _scene.Get<IInteractionObjectManager>(_scene.Player);

        private bool Loot()
        {
            // Interact runs only if Select succeeded, and the frame runs either way.
            bool l_done = Hand.Select(Chest) && Hand.Interact();
            _scene.RunFrames(1);
            return l_done;
        }

        [Fact]
        public void PlayerOpensTheRolledChestAfterTheCoverTurns()
        {
            _scene.Start();
            // The chest starts with its rolled loot: 11 coins, 3 apples, 1 sword and no potion.
            Assert.Equal(new[] { 11, 3, 1, 0 }, new[] { _scene.Coin, _scene.Apple, _scene.Sword, _scene.Potion }.Select(x => ChestInventory.GetItemAmount(x)));
            int l_opened = 0;
            Chest.OnLootingInteraction += () => l_opened++;
            Transform l_cover = SerializedFields.Get<Transform>(_scene.Chest.GetComponent<LootableObjectInstaller>(), "_cover");
            StringWriter l_out = new StringWriter();
            TextWriter l_console = Console.Out;
            // Console output is captured only around the interaction, so the test can find the
            // line printed for the chest opening.
            Console.SetOut(l_out);
            Assert.True(Loot());
            Console.SetOut(l_console);

            Assert.NotNull(Chest.Looting);
            Assert.Contains("Wwise: Play_Chest_Open on Chest", l_out.ToString());
            _scene.RunFrames(20);
            Assert.Equal(0, l_opened);
            _scene.RunFrames(10);
            Assert.Equal(1, l_opened);
            // The cover ends turned to 60 degrees on x.
            Assert.Equal(60f, l_cover.localEulerAngles.x);
        }

        [Fact]
        public void InteractionIsRefused()
        {
            SerializedFields.Set(_scene.ChestConfig, "_canBeLootedIfEmpty", false);
            GameObject l_npc = new GameObject("Npc");
            l_npc.AddComponent<ObjectContainer>();
            l_npc.AddComponent<InteractionObjectInstaller>();
            SerializedFields.Set(_scene.Chest.GetComponent<LootableObjectInstaller>(), "_nonOverridableInventory", true);
            _scene.Start();
            // An interactor built from a container and an interaction installer, with no inventory
            // installer, gets no interaction.
            Assert.False(Chest.TryCreateInteraction(_scene.Get<IInteractionObjectManager>(l_npc), default, out _));
            Chest.SetActive(false);
            // While deactivated, the chest can be neither selected nor looted.
            Assert.False(Hand.Select(Chest));
            Assert.False(Chest.TryCreateInteraction(Hand, default, out _));
            Chest.SetActive(true);
            Chest.OverridenInventory = PlayerInventory;
            ChestInventory.RemoveAll();
            // Because the chest is set as non-overridable, the override to the player inventory
            // has no effect. Its own emptied inventory counts, and with looting when empty turned
            // off, selection and interaction both fail.
            Assert.False(Hand.Select(Chest));
            Assert.False(Chest.TryCreateInteraction(Hand, default, out _));
        }

        [Fact]
        public void FinishingFreesOrDestroysTheChest()
        {
            SerializedFields.Set(_scene.ChestConfig, "_destroyWhenEmpty", true);
            _scene.Start();
            LootableObjectManager l_chest = Chest;
            int l_updates = 0;
            l_chest.OnInteractableUpdate += () => l_updates++;
            Loot();
            _scene.RunFrames(30);
            l_chest.Looting.FinishInteraction();
            Assert.Null(l_chest.Looting);
            // Finishing clears Looting and raises exactly one interactable update. The chest still
            // holds loot, so it stays and can be looted again.
            Assert.Equal(1, l_updates);
            _scene.RunFrames(30);
            Assert.True(Loot());
            _scene.RunFrames(30);
            ChestInventory.RemoveAll();
            l_chest.Looting.FinishInteraction();
            // With destroy-when-empty set, finishing on an emptied chest removes its game object.
            Assert.DoesNotContain(_scene.Chest, GameObject.All);
        }

        [Fact]
        public void PromptAndLootDataReadTheirSources()
        {
            _scene.Start();
            UiElement l_prompt = _scene.Panel<InteractionPromptUIController>("InteractionPrompt").PanelReferences.PanelElements[0];
            // Reads a named text from the prompt's first element.
            string Text(string p_name) => l_prompt.GetReference<TextMeshProUGUI>(p_name).text;
            Hand.Select(Chest);
            Assert.Equal(new[] { "Chest", "[E]", "Loot" }, new[] { Text("Object Name"), Text("Input Text"), Text("Action Text") });
            PlayerInventory.RemoveAll();
            Chest.OverridenInventory = PlayerInventory;
            Hand.Select(Chest);
            // Without the non-overridable flag the override takes effect, and the emptied player
            // inventory makes the name read "Empty chest".
            Assert.Equal("Empty chest", Text("Object Name"));

            LootData[] l_loot = SerializedFields.Get<LootData[]>(_scene.Chest.GetComponent<LootableObjectInstaller>(), "_loot");
            // The first loot entry spans 5 to 12 coins and the second 0 to 5.
            Assert.Equal(new[] { 5f, 12f, 0f, 5f }, new[] { l_loot[0].GetMinLootAmount(), l_loot[0].GetMaxLootAmount(), l_loot[1].GetMinLootAmount(), l_loot[1].GetMaxLootAmount() });
            Assert.Equal("80% chance for 1-3x items", l_loot[1].Probabilities[0].ProbabilityText);
            Assert.Equal("100% chance for 1x item", l_loot[2].Probabilities[0].ProbabilityText);
        }

        [Fact]
        public void LootBonusScalesEachRoll()
        {
            _scene.Start();
            // A bonus of 0.5 scales each of the two entries: 3 and 2 times 1.5 give 4.5 and 3. The
            // test expects 7 coins in the player inventory.
            new[] { ExampleScene.Loot(_scene.Coin, (1f, 3, 3), (1f, 2, 2)) }.SetLoot(PlayerInventory, p_additionalAmountPercentage: 0.5f);
            Assert.Equal(7, PlayerInventory.GetItemAmount(_scene.Coin));
        }
    }
}
