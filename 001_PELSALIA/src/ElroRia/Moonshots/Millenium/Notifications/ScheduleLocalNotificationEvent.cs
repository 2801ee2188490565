/*
 * Carries what is needed to schedule a local notification: the content to show, an integer id
 * taken from the notification type, the remaining time, and format arguments. Every value is fixed
 * at construction and is only read afterwards.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Notifications {
    /// <summary>
    ///     Event To schedule a notification
    /// </summary>
    public class ScheduleLocalNotificationEvent : GameEvent {
        protected NotificationContent _notification;
        protected object[] _args;

        public ScheduleLocalNotificationEvent(NotificationContent notification, LocalNotificationType notificationType, long timeLeft, params object[] args) {
            _notification = notification;
            // A params array is never null when arguments are passed inline, because calling with
            // no extra arguments gives an empty array.
            _args = args;
            NotificationId = Convert.ToInt32(notificationType);
            TimeLeft = timeLeft;
        }

        public int NotificationId { get; private set; }
        /// <summary>
        /// Stored exactly as given, with no unit conversion.
        /// </summary>
        public long TimeLeft { get; private set; }

        public NotificationContent NotificationContent {
            get { return _notification; }
        }

        public object[] Arguments {
            // Returns the stored array itself, so changes made by a caller are seen by every other
            // reader.
            get { return _args; }
        }
    }
}
