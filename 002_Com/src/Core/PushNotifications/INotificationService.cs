/*
 * Public notification service contract. It extends the dispatcher's received events with enable
 * and disable control, local notification scheduling and cancelling, badge access, and
 * status-change and failure events. Through IDisposable it also carries Dispose.
 */
using System;
using System.Collections;

namespace Core.PushNotifications
{
    public interface INotificationService : INotificationDispatcher, IDisposable
    {
        #region Properties

        DeviceNotificationsSettings UserSettings { get; }

        string Channel { get; }

        bool ArePushNotificationsRunning { get; }

        bool AreLocalNotificationsRunning { get; }

        #endregion

        #region Methods

        void Enable();

        /// <summary>
        /// This overload takes an alias and an ArrayList of tags, the same pair that
        /// IPushProvider's registration methods accept.
        /// </summary>
        void Enable(string alias, ArrayList tags);

        void Disable();

        #region Local Notifications

        void ScheduleLocalNotification(string message, long time, string title, int recurrenceType, int notificationID);
        void ScheduleDelayedLocalNotification(string message, long time, string title, int recurrenceType, int notificationID);
        void CancelLocalNotification(int notificationID);

        #endregion

        #region Badges

        int AppIconBadgeNumber { get; set; }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// The event and its delegate type share the name OnNotificationStatusChangedHandler.
        /// </summary>
        event OnNotificationStatusChangedHandler OnNotificationStatusChangedHandler;

        event OnRegistrationFailure OnRegistrationFailureHandler;
        event OnUnRegistrationFailure OnUnregistrationFailureHandler;

        #endregion
    }
}
