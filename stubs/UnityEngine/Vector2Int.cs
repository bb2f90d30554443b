// Stand-in for the engine's Vector2Int: two ints.
namespace UnityEngine
{
    /// <summary>
    /// Pair of integers.
    /// </summary>
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int p_x, int p_y)
        {
            x = p_x;
            y = p_y;
        }
    }
}
