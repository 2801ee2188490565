/*
 * Internal contract for calls from managed code into the native notification layer. It covers a
 * listener GameObject, registration and permission requests, foreground and background state,
 * local notification scheduling and cancelling, and the icon badge.
 */
using UnityEngine;

namespace Core.PushNotifications
{
    internal interface INativeWrapper
    {
        void SetListener(GameObject gameObject);
        void RemoveListener();

        void RegisterForRemoteNotifications();
		void RequestUserNotificationSettings();
		void RequestNotificationsPermission();

        void SetAppInBackground();
        void SetAppInForeground();

        /// <summary>
        /// The notificationID given here is the same int that CancelLocalNotification takes.
        /// </summary>
        void ScheduleLocalNotification(string message, long timestamp, string title, int recurrenceType, int notificationID);        
        void CancelLocalNotification(int notificationID);

        int AppIconBadgeNumber { get; set; }
    }
}
