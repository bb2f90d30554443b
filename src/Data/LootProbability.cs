/*
 * One loot bracket: a chance from 0 to 1 and an inclusive amount range. It builds a display
 * sentence from those values.
 */
using System;
using UnityEngine;

namespace ElleLia.VF.Items.Inventory.Data
{
    [Serializable]
    public struct LootProbability
    {
        [Range(0f, 1f)] public float Probability;
        public Vector2Int AmountRange;

        public string ProbabilityText
        {
            get
            {
                // For example, 0.25 with 1-3 gives "25% chance for 1-3x items", and 1 with 1-1
                // gives "100% chance for 1x item".
                string probabilityText = AmountRange.x == AmountRange.y
                    ? $"{Probability * 100}% chance for {AmountRange.x}x item"
                    : $"{Probability * 100}% chance for {AmountRange.x}-{AmountRange.y}x item";
                // The plural depends only on the upper bound, so any range ending above 1 gets
                // "s".
                if (AmountRange.y > 1)
                {
                    probabilityText += "s";
                }

                return probabilityText;
            }
        }
    }
}
