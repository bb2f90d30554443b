using UnityEngine;

namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// A message shown to the player, with an optional image.
    /// </summary>
    public class Notification
    {
        public string Message { get; }
        public Sprite Image { get; }

        /// <summary>
        /// The text actually shown.
        /// </summary>
        public virtual string Text => Message;

        public Notification(string p_message, Sprite p_image)
        {
            Message = p_message;
            Image = p_image;
        }
    }
}
