// Stand-in for the engine's PointerEventData: which mouse button a pointer event is for.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Data of a pointer event, made by the host acting as the event system.
    /// </summary>
    public class PointerEventData
    {
        public InputButton button;

        /// <summary>
        /// Mouse buttons.
        /// </summary>
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }
    }
}
