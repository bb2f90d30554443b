// Stand-in for the engine's RaycastHit: only passed around.
namespace UnityEngine
{
    /// <summary>
    /// Result of a ray cast (no data is used).
    /// </summary>
    public struct RaycastHit
    {
    }
}
