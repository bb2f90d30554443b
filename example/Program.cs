/*
 * Runs the example end to end. It builds and starts the scene, prints the chest's and player's
 * inventories, then has the player select and interact with the chest. After that it waits for the
 * looting panel, triggers "take all" through the input layout, closes the panel, and prints both
 * inventories again.
 */
using System;
using ElleLia.Core.Input.Logic;
using ElleLia.VF.Interaction.Logic;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Logic;
using ElleLia.VF.Items.Inventory.Presentation;

namespace ElleLia.VF.Example
{
    /// <summary>
    /// The start: builds the example scene, lets the player loot the chest and take all, and prints
    /// what the module did.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            ExampleScene l_scene = new ExampleScene();
            l_scene.Start();
            l_scene.RunFrames(1);

            IInventoryObjectManager l_chest = l_scene.Get<IInventoryObjectManager>(l_scene.Chest);
            IInventoryObjectManager l_player = l_scene.Get<IInventoryObjectManager>(l_scene.Player);
            LootingUIController l_looting = l_scene.Panel<LootingUIController>(ElleLia.Core.UI.Logic.CommonNames.PLAYER_SCREEN_UI);
            Print("Chest's rolled loot", l_chest);
            Print("Player's inventory before looting", l_player);

            IInteractionObjectManager l_interaction = l_scene.Get<IInteractionObjectManager>(l_scene.Player);
            Console.WriteLine($"Player selects the chest: {l_interaction.Select(l_scene.Get<ILootableObjectManager>(l_scene.Chest))}");
            Console.WriteLine($"Player loots the chest: {l_interaction.Interact()}");
            // Waits at most 100 frames, which is 2 units of time at the default frame length, and
            // stops as soon as the looting panel is active.
            for (int i = 0; i < 100 && !l_looting.IsActive; i++)
            {
                l_scene.RunFrames(1);
            }

            Console.WriteLine($"Looting panel open: {l_looting.IsActive}");
            Console.WriteLine("Player performs \"take all\"");
            // Performs the same input action that the LootingTakeAll key ("[R]") would, rather
            // than calling the panel directly.
            l_scene.Scene.GetElement<IInputSceneManager>().UiInputLayout.LootingTakeAll.Perform();
            Console.WriteLine("Player closes the looting panel");
            l_looting.CloseLootingPanel();
            l_scene.RunFrames(50);
            Console.WriteLine($"Looting panel open: {l_looting.IsActive}");

            Print("Chest after looting", l_chest);
            Print("Player's inventory after looting", l_player);
        }

        private static void Print(string p_title, IInventoryObjectManager p_inventory)
        {
            Console.WriteLine($"{p_title}:");
            foreach (ItemStack l_stack in p_inventory.GetAllStacks())
            {
                // Each line shows the stack's weight. For example, two apples at 0.2 each print as
                // 0.4; the 0.## format drops trailing zeros.
                Console.WriteLine($"  {l_stack.Item.Name} x{l_stack.Amount} ({l_stack.Item.Weight * l_stack.Amount:0.##} lbs)");
            }

            Console.WriteLine($"  total weight: {p_inventory.TotalWeight:0.##} lbs");
        }
    }
}
