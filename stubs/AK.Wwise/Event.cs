// Stand-in for the Wwise audio Event: posting only logs the event.
using System;
using UnityEngine;

namespace AK.Wwise
{
    /// <summary>
    /// A sound event; posting it logs "Wwise: name on object". An unassigned (unnamed) event posts nothing.
    /// </summary>
    [Serializable]
    public class Event
    {
        public string Name = "";

        public void Post(GameObject p_gameObject)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                Debug.Log($"Wwise: {Name} on {p_gameObject?.name}");
            }
        }
    }
}
