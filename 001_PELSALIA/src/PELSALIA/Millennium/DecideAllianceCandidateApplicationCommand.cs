/*
 * Sends an accept-or-reject decision on one candidate's application to an alliance and turns the
 * reply into events. On success it first publishes the updated alliance. It then raises a
 * member-joined event only when the reply names a new member, followed by the decision result
 * carrying the rejected player ids and the new member, which may be null. Last comes the count of
 * rallies targeting members, but only when the reply includes it. An error reply opens a dialog
 * and throws, and mock processing is not supported.
 */
namespace PELSALIA.Millennium
{
    using System;
    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Decide alliance candidate application
    /// </summary>
    public class DecideAllianceCandidateApplicationCommand : ClientServerCommand<DecideAllianceCandidateApplicationRequest, DecideAllianceCandidateApplicationResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceId">Alliance Id</param>
        /// <param name="candidateId">Candidate Id</param>
        /// <param name="shouldAcceptApplication">Should accept application before or not.</param>
        public DecideAllianceCandidateApplicationCommand(long allianceId, long candidateId, AllianceApplicationDecision shouldAcceptApplication) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceDecideCandidateApplicationRequest)
        {
            this.Request.AllianceId = allianceId;
            this.Request.CandidateId = candidateId;
            this.Request.ShouldAcceptApplication = shouldAcceptApplication;
        }

        /// <summary>
        /// Process server response for decide alliance candidate application
        /// </summary>
        /// <param name="response">response sent by server</param>
        public override void ProcessResponse(DecideAllianceCandidateApplicationResponse response)
        {
            if (response.Error == null)
            {
                // Published first on success, so handlers of the later events can rely on the
                // alliance state having been updated.
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));

                // When the reply names no new member, this step is skipped, so listeners never
                // receive a joined event with a null member.
                if (response.NewAllianceMember != null)
                {
                    EventsManager.SendEvent(new ServerAllianceMemberJoinedEvent().Set(response.NewAllianceMember));
                }

                // Raised whether or not anyone joined, and the member argument is passed through
                // even when null, so handlers of this event must accept a missing member.
                EventsManager.SendEvent(new ServerDecidedAllianceCandidateApplicationEvent().Set(response.RejectedPlayerIds, response.NewAllianceMember));

                // The wrapper is optional in the reply, so its inner count is read only after this
                // null check.
                if (response.RallyCountTargetingMembers != null)
                {
                    EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(response.RallyCountTargetingMembers.RallyCountTargetingMembers));
                }
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // The dialog is already open at this point; the throw only tells the caller that
                // the decision failed.
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response - not implemented
        /// </summary>
        /// <exception cref="System.NotImplementedException"></exception>
        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("DecideAllianceCandidateApplicationCommand is too complex to mock");
        }
    }
}
