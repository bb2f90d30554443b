/*
 * One loot table entry: an item plus probability brackets that each give an amount range. The min
 * and max helpers summarise the amounts that the brackets can yield.
 */
using System;
using ElleLia.VF.Items.Data;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Data
{
    [Serializable]
    public class LootData
    {
        [SerializeField] private InspectorItem _item;
        [SerializeField] private LootProbability[] _probabilities;

        public InspectorItem Item => _item;
        public LootProbability[] Probabilities => _probabilities;

        /// <summary>
        /// Returns the lower bound of the first bracket whose probability is at least 1. For
        /// example, brackets (0.5, 2-4) and (1.0, 1-1) give 1. If no bracket is certain, it returns
        /// 0.
        /// </summary>
        public float GetMinLootAmount()
        {
            foreach (LootProbability probability in Probabilities)
            {
                if (probability.Probability >= 1f)
                {
                    return probability.AmountRange.x;
                }
            }

            return 0f;
        }

        /// <summary>
        /// Sums the upper bounds of every bracket, treating all of them as rolling their maximum.
        /// For example, ranges 1-2 and 0-3 give 5. No brackets gives 0.
        /// </summary>
        public float GetMaxLootAmount()
        {
            float amount = 0f;
            foreach (LootProbability probability in Probabilities)
            {
                amount += probability.AmountRange.y;
            }

            return amount;
        }
    }
}
