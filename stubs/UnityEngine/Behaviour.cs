// Stand-in for the engine's Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
