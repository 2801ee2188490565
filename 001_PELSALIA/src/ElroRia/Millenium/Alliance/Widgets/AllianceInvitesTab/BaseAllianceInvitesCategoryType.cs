/*
 * Chooses between received invitations and sent applications on the invites tab; None is 2.
 */
namespace ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab
{
    public enum BaseAllianceInvitesCategoryType
    {
        ReceivedInvitations = 0x0,
        SentApplications = 0x1,
        None = 0x2,
    }
}
