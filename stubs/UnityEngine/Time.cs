// Stand-in for the engine's Time: set by EngineLoop each frame.
namespace UnityEngine
{
    /// <summary>
    /// Frame timing.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// Seconds of the current frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }
}
