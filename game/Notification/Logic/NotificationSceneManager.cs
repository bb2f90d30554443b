/*
 * Logs the text of each printed notification and keeps a record of it with a three-second
 * countdown. TickElement lowers the countdown by the frame time and removes the record once it
 * runs out. The records only serve to drop a NonRepeatingNotification whose text matches one still
 * counting down.
 */
using System.Collections.Generic;
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Architecture.Logic;
using UnityEngine;

namespace ElleLia.VF.Notification.Logic
{
    /// <summary>
    /// Prints notifications to the console and keeps each one shown for a few seconds.
    /// </summary>
    public class NotificationSceneManager : LogicManager<ISceneContainer>, INotificationSceneManager, ITickElement
    {
        private const float DISPLAY_TIME = 3f;

        private readonly List<ShownNotification> _shown = new List<ShownNotification>();

        public NotificationSceneManager(ISceneContainer p_container) : base(p_container)
        {
        }

        public void InitializeElement()
        {
        }

        /// <summary>
        /// A NonRepeatingNotification whose text is still shown is dropped.
        /// </summary>
        public void Print(Notification p_notification)
        {
            string l_text = p_notification.Text;
            // Records of every kind count, so a non-repeating notification is also dropped while a
            // plain one with the same text is still shown.
            if (p_notification is NonRepeatingNotification && _shown.Exists(x => x.Text == l_text))
            {
                return;
            }

            Debug.Log($"Notification: {l_text}");
            _shown.Add(new ShownNotification { Text = l_text, TimeLeft = DISPLAY_TIME });
        }

        public void TickElement()
        {
            // Walking backwards keeps RemoveAt from shifting an unvisited entry into the current
            // index.
            for (int i = _shown.Count - 1; i >= 0; i--)
            {
                _shown[i].TimeLeft -= Time.deltaTime;
                if (_shown[i].TimeLeft <= 0f)
                {
                    _shown.RemoveAt(i);
                }
            }
        }

        private class ShownNotification
        {
            public string Text;
            public float TimeLeft;
        }
    }
}
