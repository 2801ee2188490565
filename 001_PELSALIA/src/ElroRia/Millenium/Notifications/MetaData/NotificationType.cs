/*
 * Notification kinds; Info is 0, the default of an unset value.
 */
namespace ElroRia.Millenium.Notifications.MetaData
{
    public enum NotificationType
    {
        Info = 0x0,
        Alert = 0x1,
        Reward = 0x2,
    }
}
