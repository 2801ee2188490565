/*
 * Delegate carrying a device registration exception as a string.
 */
namespace Core.PushNotifications
{
    public delegate void OnDeviceRegisterExceptionEvent(string exception);
}
