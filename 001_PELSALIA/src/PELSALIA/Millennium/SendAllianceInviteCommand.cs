/*
 * Sends a list of alliance invitations to the server and publishes the player candidates the reply
 * reports as invited. The constructor hands the caller's list to the request. On success a single
 * recruits-updated event carries the invited players. An error reply opens a dialog and then
 * throws a command exception with this command's message id. Mock processing runs an empty invited
 * list through ProcessResponse.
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
    /// Sends an alliance invite
    /// </summary>
    public class SendAllianceInviteCommand : ClientServerCommand<SendAllianceInviteRequest, SendAllianceInviteResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="invitationParameters">The invitation parameters.</param>
        public SendAllianceInviteCommand(List<AllianceInvitation> invitationParameters) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceSendAllianceInviteRequest)
        {
            this.Request.InvitationParameters = invitationParameters;
        }

        /// <summary>
        /// Process server response for send alliance invite from the alliance player recruitment
        /// </summary>
        /// <param name="response">response sent by server</param>
        public override void ProcessResponse(SendAllianceInviteResponse response)
        {
            if (response.Error == null)
            {
                // Only players named in the reply appear in the event, so listeners use the
                // server's list rather than the requested invitations.
                EventsManager.SendEvent(new ServerUpdatedAlliancePlayerRecruitsEvent().Set(response.PlayersInvited));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // The message id in the exception identifies this request to the caller; the
                // dialog has already been opened.
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response
        /// </summary>
        public override void ProcessMockResponse()
        {
            // An empty list with zero capacity drives the success branch with no invited players.
            SendAllianceInviteResponse response = new SendAllianceInviteResponse()
            {
                PlayersInvited = new List<AlliancePlayerCandidate>(0)
            };

            this.ProcessResponse(response);
        }
    }
}
