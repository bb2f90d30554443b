// Stand-in for the studio utilities' math helpers.
using UnityEngine;

namespace ElleLia.Utility
{
    public static class MathUtils
    {
        /// <summary>
        /// Random integer from x to y, both included.
        /// </summary>
        public static int GetWithinRange(Vector2Int p_range)
        {
            return Random.Range(p_range.x, p_range.y + 1);
        }
    }
}
