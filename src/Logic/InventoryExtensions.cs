/*
 * Rolls loot tables, totals the dropped amount for each item, then adds each item to an inventory
 * in a single call. Each loot entry holds an item and a list of probability rolls. Every
 * successful roll adds an amount drawn from its range, scaled by the amount bonus. Nothing is
 * added when the loot array is null or empty.
 */
using System.Collections.Generic;
using ElleLia.Utility;
using ElleLia.VF.Items.Data;
using ElleLia.VF.Items.Inventory.Data;

namespace ElleLia.VF.Items.Inventory.Logic
{
    public static class InventoryExtensions
    {
        /// <summary>
        /// Adds set of game items to inventory.
        /// </summary>
        public static void SetLoot(this LootData[] p_loot, IInventoryObjectManager p_inventory, bool p_breakAddingOnFailed = false, float p_additionalChance = 0f,
            float p_additionalAmountPercentage = 0f)
        {
            if (p_loot == null || p_loot.Length <= 0)
            {
                return;
            }

            // Amounts are summed per item first, so an item that appears in several entries or
            // rolls reaches the inventory as one Add.
            Dictionary<InspectorItem, int> droppedAmounts = new Dictionary<InspectorItem, int>();
            for (int i = 0; i < p_loot.Length; i++)
            {
                var loot = p_loot[i];

                for (int j = 0; j < loot.Probabilities.Length; j++)
                {
                    // A roll fails when the random value exceeds the probability plus the bonus
                    // chance, so 0.3 with a 0.2 bonus succeeds about half the time.
                    if (UnityEngine.Random.Range(0f, 1f) > loot.Probabilities[j].Probability + p_additionalChance)
                    {
                        if (p_breakAddingOnFailed)
                        {
                            // This stops only the remaining rolls of the current entry, and the
                            // outer loop moves on to the next entry.
                            break;
                        }

                        continue;
                    }
                    
                    // An item with no earlier success reads as 0 here.
                    droppedAmounts.TryGetValue(loot.Item, out var amount);

                    // The bonus scales each roll's amount: 3, then 2 at 50%, gives (int)4.5 + 3 = 7.
                    amount += (int)(MathUtils.GetWithinRange(p_loot[i].Probabilities[j].AmountRange) * (1 + p_additionalAmountPercentage));
                    
                    droppedAmounts[p_loot[i].Item] = amount;
                }
            }

            foreach (var pair in droppedAmounts)
            {
                p_inventory.Add(pair.Key.ItemReference.ItemScheme, pair.Key.ItemReference.CustomGuid, pair.Value);
            }
        }
    }
}
