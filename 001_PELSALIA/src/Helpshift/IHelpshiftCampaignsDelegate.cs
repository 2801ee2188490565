/*
 * Receives the unread message count as an int.
 */
namespace Helpshift
{
    public interface IHelpshiftCampaignsDelegate
    {
        void didReceiveUnreadMessagesCount(int count);
    }
}
