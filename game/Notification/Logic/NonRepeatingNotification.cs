using UnityEngine;

namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// Notification that is not shown again while the same text is still on screen.
    /// </summary>
    public class NonRepeatingNotification : Notification
    {
        public NonRepeatingNotification(string p_message, Sprite p_image) : base(p_message, p_image)
        {
        }
    }
}
