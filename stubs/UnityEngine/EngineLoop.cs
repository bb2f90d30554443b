// Stand-in for the engine's player loop: one call runs one frame of Updates.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Advances the engine by frames.
    /// </summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Number of the frame running or last run (0 before the first).
        /// </summary>
        internal static int Frame { get; private set; }

        /// <summary>
        /// Sets the frame time and calls Update() on every enabled MonoBehaviour of an active GameObject.
        /// </summary>
        public static void RunFrame(float p_deltaTime = 0.02f)
        {
            Frame++;
            Time.deltaTime = p_deltaTime;
            foreach (GameObject l_gameObject in GameObject.All.ToArray())
            {
                foreach (Component l_component in l_gameObject.Components.ToArray())
                {
                    if (l_component is MonoBehaviour l_behaviour && l_behaviour.enabled && l_behaviour.gameObject == l_gameObject
                        && !l_gameObject.IsDestroyed && l_gameObject.activeInHierarchy)
                    {
                        l_behaviour.CallMessage("Update");
                    }
                }
            }
        }
    }
}
