/*
 * Delegate carrying the device token after a successful registration.
 */
namespace Core.PushNotifications
{
    public delegate void OnDeviceRegisteredEvent(string token);
}
