/*
 * Delegate with device token, settings and both running flags.
 */
namespace Core.PushNotifications
{
    public delegate void OnNotificationStatusChangedHandler(string deviceToken, DeviceNotificationsSettings settings, bool areLocalNotificationsRunning, bool arePushNotificationsRunning);
}
