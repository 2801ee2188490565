/*
 * Sends a list of alliance invitations to cancel and, on success, publishes the player ids that
 * the server reports as canceled. A server error opens an error dialog and then throws a command
 * exception tagged with this command's message id, so the failure reaches the caller after the
 * dialog is shown. Mock processing pushes an empty id list through the same handler, so listeners
 * still get an event.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Cancel alliance sent invites.
    /// </summary>
    public class CancelAllianceSentInvitesCommand : ClientServerCommand<CancelAllianceSentInviteRequest, CancelAllianceSentInviteResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="invitationParameters">Invitation Parameters</param>
        public CancelAllianceSentInvitesCommand(List<AllianceInvitation> invitationParameters) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceCancelSentInvitesRequest)
        {
            this.Request.InvitationParameters = invitationParameters;
        }

        /// <summary>
        /// Process server response for cancel sent invites from the alliance player recruitment
        /// </summary>
        /// <param name="response">response sent by server</param>
        public override void ProcessResponse(CancelAllianceSentInviteResponse response)
        {
            if (response.Error == null)
            {
                // The event carries the server's list of canceled player ids, not the invitations
                // that were requested.
                EventsManager.SendEvent(new ServerCanceledAllianceSentInvitesEvent().Set(response.CanceledPlayerIds));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // The exception carries this command's message id so callers can tell which
                // request failed.
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response
        /// </summary>
        public override void ProcessMockResponse()
        {
            // A zero-capacity list makes the mock report that nothing was canceled while still
            // raising the event.
            CancelAllianceSentInviteResponse resp = new CancelAllianceSentInviteResponse()
            {
                CanceledPlayerIds = new List<long>(0)
            };
            this.ProcessResponse(resp);
        }
    }
}
