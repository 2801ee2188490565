/*
 * Public contract exposing only the two received-notification events, each passing a string
 * notification ID.
 */
namespace Core.PushNotifications
{
    public interface INotificationDispatcher
    {
        event OnNotificationReceivedInBackgroundEvent OnNotificationReceivedInBackground;
        event OnNotificationReceivedInForegroundEvent OnNotificationReceivedInForeground;
    }
}
