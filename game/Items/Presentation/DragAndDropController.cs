using System;
using ElleLia.VF.Items.Data;

namespace ElleLia.VF.Items.Presentation
{
    /// <summary>
    /// Tracks the slot being dragged out of an item list.
    /// </summary>
    public class DragAndDropController
    {
        /// <summary>
        /// Slot being dragged, null when none.
        /// </summary>
        public ItemSlot Draggable { get; private set; }

        public event Action OnBeginDrag;
        public event Action OnEndDrag;

        public void BeginDrag(ItemSlot p_slot)
        {
            Draggable = p_slot;
            OnBeginDrag?.Invoke();
        }

        public void EndDrag()
        {
            OnEndDrag?.Invoke();
            Draggable = null;
        }
    }
}
