// Stand-in for the Wwise audio Event: posting only logs the event.
using System;
using UnityEngine;

namespace AK.Wwise
{
    /// <summary>
    /// A sound event; posting it logs "Wwise: name on object".
    /// </summary>
    [Serializable]
    public class Event
    {
        public string Name = "";

        public void Post(GameObject p_gameObject) => Debug.Log($"Wwise: {Name} on {p_gameObject?.name}");
    }
}
