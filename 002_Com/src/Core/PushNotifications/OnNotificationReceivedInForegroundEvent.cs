/*
 * Delegate for a notification received in foreground, by ID.
 */
namespace Core.PushNotifications
{
    public delegate void OnNotificationReceivedInForegroundEvent(string notificationID);
}
