namespace Core.PushNotifications
{
    /// <summary>
    /// What the player allows the app to notify on this device, as the notification service
    /// reports it.
    /// </summary>
    public class DeviceNotificationsSettings
    {
    }
}
