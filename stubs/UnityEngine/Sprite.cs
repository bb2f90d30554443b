// Stand-in for the engine's Sprite: an image asset, only referenced.
namespace UnityEngine
{
    /// <summary>
    /// An image asset.
    /// </summary>
    public class Sprite : Object
    {
    }
}
