/*
 * Delegate reporting five flags: local, push, badges, alerts, sounds.
 */
namespace Core.PushNotifications
{
    public delegate void OnDeviceRegisterNotificationSettingsEvent(bool localNotifications, bool pushNotifications, bool badges, bool alerts, bool sounds);
}
