// Stand-in for the engine's Random: a seedable System.Random.
namespace UnityEngine
{
    /// <summary>
    /// Global random numbers; InitState makes them repeatable.
    /// </summary>
    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int p_seed) => _random = new System.Random(p_seed);

        public static float Range(float p_min, float p_max) => p_min + (float)_random.NextDouble() * (p_max - p_min);

        /// <summary>
        /// An int from p_min up to but not including p_maxExclusive (p_min when the range is empty).
        /// </summary>
        public static int Range(int p_min, int p_maxExclusive) => p_maxExclusive <= p_min ? p_min : _random.Next(p_min, p_maxExclusive);
    }
}
