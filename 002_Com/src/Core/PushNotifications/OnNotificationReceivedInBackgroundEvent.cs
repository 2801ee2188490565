/*
 * Delegate for a notification received in background, by ID.
 */
namespace Core.PushNotifications
{
    public delegate void OnNotificationReceivedInBackgroundEvent(string notificationID);
}
