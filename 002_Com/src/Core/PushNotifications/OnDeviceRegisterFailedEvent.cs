/*
 * Delegate carrying a device registration error message string.
 */
namespace Core.PushNotifications
{
    public delegate void OnDeviceRegisterFailedEvent(string error);
}
