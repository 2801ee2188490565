using System;
using ElroRia.Millenium.Notifications.MetaData;
using UnityEngine;

namespace ElroRia.Millenium.UI.Colors
{
    /// <summary>
    /// The colours of a notification banner for each notification type, in the order of the
    /// NotificationType values.
    /// </summary>
    public class NotificationColorsConfig : ScriptableObject
    {
        [Serializable]
        public class NotificationConfigHolder
        {
            public Color Base = Color.white;
            public Color Handle = Color.white;
            public Color Icon = Color.white;
            public Color Header = Color.black;
            public Color Body = Color.black;
        }

        [SerializeField]
        private NotificationConfigHolder[] _configs = new NotificationConfigHolder[0];

        public NotificationConfigHolder this[NotificationType type]
        {
            get { return _configs[(int)type]; }
        }
    }
}
