namespace Helpshift
{
    /// <summary>
    /// Receives inbox events. It gets the whole message when one is added, and only its identifier
    /// string for image downloads, deletion, and seen or read marks.
    /// </summary>
    public interface IHelpshiftInboxDelegate
    {
        void InboxMessageAdded(HelpshiftInboxMessage message);

        void IconImageDownloaded(string messageIdentifier);

        void CoverImageDownloaded(string messageIdentifier);

        void InboxMessageDeleted(string messageIdentifier);

        void InboxMessageMarkedAsSeen(string messageIdentifier);

        void InboxMessageMarkedAsRead(string messageIdentifier);
    }
}
