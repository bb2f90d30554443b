// Stand-in for the engine's Color: RGBA floats.
namespace UnityEngine
{
    /// <summary>
    /// RGBA colour, components 0..1.
    /// </summary>
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float p_r, float p_g, float p_b, float p_a = 1f)
        {
            r = p_r;
            g = p_g;
            b = p_b;
            a = p_a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color red => new Color(1f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);
    }
}
