// Stand-in for the engine's Gradient: a plain blend between two colours.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Colour ramp from startColor (time 0) to endColor (time 1).
    /// </summary>
    [Serializable]
    public class Gradient
    {
        public Color startColor = Color.red;
        public Color endColor = Color.green;

        public Color Evaluate(float p_time)
        {
            float l_t = Mathf.Clamp01(p_time);
            return new Color(startColor.r + (endColor.r - startColor.r) * l_t, startColor.g + (endColor.g - startColor.g) * l_t,
                startColor.b + (endColor.b - startColor.b) * l_t, startColor.a + (endColor.a - startColor.a) * l_t);
        }
    }
}
