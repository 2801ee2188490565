/*
 * Requests cancellation of a local notification, identified by the integer value of its
 * notification type.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Notifications {
    /// <summary>
    ///     Event to cancel a notification
    /// </summary>
    public class CancelLocalNotificationEvent : GameEvent {
        public CancelLocalNotificationEvent(LocalNotificationType notificationType) {
            // Uses the same enum-to-int conversion as ScheduleLocalNotificationEvent, so both
            // refer to a type by the same id.
            NotificationId = Convert.ToInt32(notificationType);
        }

        public int NotificationId { get; private set; }
    }
}
