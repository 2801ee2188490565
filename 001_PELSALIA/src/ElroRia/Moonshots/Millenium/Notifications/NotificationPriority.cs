/*
 * Notification priorities rising from Low at 0 to High at 2, so a higher value compares as
 * greater.
 */
namespace ElroRia.Moonshots.Millenium.Notifications
{
    public enum NotificationPriority
    {
        Low = 0,
        Medium = 1,
        High = 2
    }
}
