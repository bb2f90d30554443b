// Stand-in for the engine's event system handler interfaces: the host calls them as the event system would.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Receives a drop of a dragged object.
    /// </summary>
    public interface IDropHandler
    {
        void OnDrop(PointerEventData p_eventData);
    }

    /// <summary>
    /// Receives the start of a drag.
    /// </summary>
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData p_eventData);
    }

    /// <summary>
    /// Receives the end of a drag.
    /// </summary>
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData p_eventData);
    }

    /// <summary>
    /// Receives a click.
    /// </summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData p_eventData);
    }
}
