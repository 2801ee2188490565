/*
 * Internal contract for native notification callbacks. Each Native* method receives one string
 * from the native side, such as a token, error, settings or notification ID, and the six events
 * publish registration and received-notification results to managed subscribers.
 */
namespace Core.PushNotifications
{
    internal interface INativeBridge
    {
        void NativeRegisterSuccess(string token);
        void NativeRegisterFail(string error);
        void NativeRegisterException(string exception);

        void NativeRegisterNotificationSettings(string settings);

        void NativeNotificationReceivedInBackground(string notificationID);
        void NativeNotificationReceivedInForeground(string notificationID);

        event OnDeviceRegisteredEvent OnDeviceRegistered;
        event OnDeviceRegisterFailedEvent OnDeviceRegisterFailed;
        event OnDeviceRegisterExceptionEvent OnDeviceRegisterException;

        /// <summary>
        /// This event carries five bools, while NativeRegisterNotificationSettings receives a
        /// single string, so the two do not share a payload shape.
        /// </summary>
        event OnDeviceRegisterNotificationSettingsEvent OnDeviceRegisterNotificationSettings;

        event OnNotificationReceivedInBackgroundEvent OnNotificationReceivedInBackground;
        event OnNotificationReceivedInForegroundEvent OnNotificationReceivedInForeground;
    }
}
