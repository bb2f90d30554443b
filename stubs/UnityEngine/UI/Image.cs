// Stand-in for the engine's UI Image: a sprite and a tint.
namespace UnityEngine.UI
{
    /// <summary>
    /// UI picture.
    /// </summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
