/*
 * Requests, for the current player, lists of alliance candidates, alliance invitations and
 * alliance applications, optionally narrowed by an alliance name pattern. All three lists are
 * published together in one event. A null or empty pattern leaves the request field unset, so no
 * filter is sent. Errors open a dialog and then throw a command exception carrying this command's
 * message id. Mock processing publishes three empty lists through the same handler.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Gets alliances invites and campaign for the player
    /// </summary>
    public class GetAllianceCandidatesForPlayerCommand : ClientServerCommand<GetAllianceCandidatesForPlayerRequest, GetAllianceCandidatesForPlayerResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceNamePattern">Name pattern of alliance to be searched</param>
        public GetAllianceCandidatesForPlayerCommand(string allianceNamePattern) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceGetAllianceCandidatesForPlayerRequest)
        {
            // Null and empty are treated alike; for example, passing "" leaves the field untouched
            // instead of sending an empty pattern.
            if (!string.IsNullOrEmpty(allianceNamePattern))
            {
                this.Request.AllianceNamePattern = allianceNamePattern;
            }
        }

        /// <summary>
        /// Process server response for get alliance candidates for player from the alliance player recruitment
        /// </summary>
        /// <param name="response">The response.</param>
        public override void ProcessResponse(GetAllianceCandidatesForPlayerResponse response)
        {
            if (response.Error == null)
            {
                // Argument order is candidates, invitations, applications. The last two are both
                // AllianceInvitation lists, so swapping them would still compile but mislabel the
                // data for listeners.
                EventsManager.SendEvent(new ServerGotAllianceCandidatesForPlayerEvent().Set(response.ListAllianceCandidates, response.ListAlliancesInvitation, response.ListAlliancesApplication));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process mock response
        /// </summary>
        public override void ProcessMockResponse()
        {
            // Three zero-capacity lists let the mock drive the success branch, which raises the
            // event with nothing in it.
            GetAllianceCandidatesForPlayerResponse response = new GetAllianceCandidatesForPlayerResponse()
            {
                ListAllianceCandidates = new List<Alliance>(0),
                ListAlliancesInvitation = new List<AllianceInvitation>(0),
                ListAlliancesApplication = new List<AllianceInvitation>(0)
            };

            this.ProcessResponse(response);
        }
    }
}
