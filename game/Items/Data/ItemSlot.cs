using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElleLia.VF.Items.Data
{
    /// <summary>
    /// A UI slot showing one item stack. Clicks and drags are forwarded to the owning list.
    /// While dragged the slot is shrunk.
    /// </summary>
    public abstract class ItemSlot : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler
    {
        protected abstract Image Icon { get; }
        public abstract ItemStack ItemStack { get; }
        public abstract GameObject ParamsParent { get; }

        public bool IsDragged { get; private set; }

        public event Action<ItemSlot, PointerEventData> OnClicked;
        public event Action<ItemSlot> OnDragBegan;
        public event Action<ItemSlot> OnDragEnded;

        public virtual void SetActive(bool p_active)
        {
            gameObject.SetActive(p_active);
        }

        public virtual void Shrink() { }

        public virtual void Unshrink() { }

        public void OnPointerClick(PointerEventData p_eventData)
        {
            OnClicked?.Invoke(this, p_eventData);
        }

        public virtual void OnBeginDrag(PointerEventData p_eventData)
        {
            IsDragged = true;
            Shrink();
            OnDragBegan?.Invoke(this);
        }

        public virtual void OnEndDrag(PointerEventData p_eventData)
        {
            ResetDrag();
            OnDragEnded?.Invoke(this);
        }

        /// <summary>
        /// Puts the slot back into its normal look after a drag; does nothing when not dragged.
        /// </summary>
        public void ResetDrag()
        {
            if (!IsDragged)
                return;

            IsDragged = false;
            Unshrink();
        }
    }
}
