// Stand-in for the engine's Mathf: the float helpers the code uses.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Float maths helpers.
    /// </summary>
    public static class Mathf
    {
        /// <summary>
        /// Rounds to the nearest int; halves go to the even neighbour (2.5 → 2, 3.5 → 4).
        /// </summary>
        public static int RoundToInt(float p_value) => (int)Math.Round(p_value, MidpointRounding.ToEven);

        public static int FloorToInt(float p_value) => (int)Math.Floor(p_value);
        public static int Min(int p_a, int p_b) => p_a < p_b ? p_a : p_b;
        public static float Max(float p_a, float p_b) => p_a > p_b ? p_a : p_b;
        public static float Clamp(float p_value, float p_min, float p_max) => p_value < p_min ? p_min : p_value > p_max ? p_max : p_value;
        public static float Clamp01(float p_value) => Clamp(p_value, 0f, 1f);

        /// <summary>
        /// True when the two values differ by less than a relative epsilon.
        /// </summary>
        public static bool Approximately(float p_a, float p_b) =>
            Math.Abs(p_b - p_a) < Math.Max(1E-06f * Math.Max(Math.Abs(p_a), Math.Abs(p_b)), float.Epsilon * 8f);
    }
}
