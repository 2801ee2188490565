/*
 * Called with the message identifier when an inbox push notification is clicked.
 */
namespace Helpshift
{
    public interface IHelpshiftInboxPushNotificationDelegate
    {
        void OnInboxMessagePushNotificationClicked(string messageIdentifier);
    }
}
