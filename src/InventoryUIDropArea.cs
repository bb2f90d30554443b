/*
 * Exposes Unity's drop callback on this UI object as a public event, so listeners can react to
 * drops without implementing IDropHandler themselves.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ElleLia.VF.Items.Inventory
{
    public class InventoryUIDropArea: MonoBehaviour, IDropHandler
    {
        public event Action<PointerEventData> OnDrop;
        
        void IDropHandler.OnDrop(PointerEventData p_eventData)
        {
            OnDrop?.Invoke(p_eventData);
        }
    }
}
