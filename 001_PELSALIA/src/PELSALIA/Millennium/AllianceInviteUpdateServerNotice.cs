/*
 * Turns alliance invite update notices from the server into one of two client events and ignores
 * notices that have no invitation parameters.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class AllianceInviteUpdateServerNotice : ServerNotice<AllianceInviteUpdateNotice>
    {
        public AllianceInviteUpdateServerNotice() : base(CcmType.AllianceInviteUpdateNotice)
        {
        }

        public override void ProcessNotice(AllianceInviteUpdateNotice response)
        {
            if (response.InvitationParameters == null)
                return;

            // A PlayerId of 0 raises the invite-updated event with the alliance name; a nonzero
            // PlayerId with an empty alliance name raises a membership-request event; a nonzero
            // PlayerId with a name raises nothing.
            if (response.InvitationParameters.PlayerId == 0)
                EventsManager.SendEvent(new ServerAllianceInviteUpdatedEvent().Set(response.InvitationParameters, response.AllianceName));
            else if (string.IsNullOrEmpty(response.AllianceName))
                EventsManager.SendEvent(new ServerAllianceReceivedMembershipRequestEvent().Set(response.InvitationParameters));
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
