/*
 * Sends a list of alliance invitations whose candidates should be reminded and publishes the
 * candidates the server reports as reminded. The invitations go out as given in the constructor. A
 * server error opens a dialog, then throws a command exception carrying this command's message id.
 * Mock processing feeds an empty candidate list through the same handler, so the event still
 * fires.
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
    /// Remind alliance candidates
    /// </summary>
    public class RemindAllianceCandidateCommand : ClientServerCommand<RemindAllianceCandidateRequest, RemindAllianceCandidateResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="invitationParameters">The invitation parameters</param>
        public RemindAllianceCandidateCommand(List<AllianceInvitation> invitationParameters) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceRemindAllianceCandidateRequest)
        {
            this.Request.InvitationParameters = invitationParameters;
        }

        /// <summary>
        /// Process server response for remind alliance candidates from the alliance player recruitment
        /// </summary>
        /// <param name="response">response sent by server</param>
        public override void ProcessResponse(RemindAllianceCandidateResponse response)
        {
            if (response.Error == null)
            {
                // The event lists the candidates that the reply reports as reminded, which is not
                // necessarily every requested invitation, so listeners should use this list rather
                // than the request.
                EventsManager.SendEvent(new ServerRemindedAllianceCandidateEvent().Set(response.PlayersWereReminded));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // Thrown after the dialog, so callers catching it already have the error shown to
                // the player.
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response
        /// </summary>
        public override void ProcessMockResponse()
        {
            // A zero-capacity list makes the mock report that nobody was reminded.
            RemindAllianceCandidateResponse response = new RemindAllianceCandidateResponse()
            {
                PlayersWereReminded = new List<AlliancePlayerCandidate>(0)
            };

            this.ProcessResponse(response);
        }
    }
}
