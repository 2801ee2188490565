/*
 * Asks the server for the blocked players of the alliance whose id it is given, and publishes the
 * returned players in one event. The request carries only that alliance id. An error reply opens a
 * dialog and then throws a command exception tagged with this command's message id. Mock
 * processing sends an empty player list through ProcessResponse, so the success path runs with
 * nothing in it.
 */
namespace PELSALIA.Millennium
{
    using System.Collections.Generic;
    using Com.Elroria.Millennium.Protobuf;
    using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
    using Com.Elroria.Millennium.Protobuf.Player;
    using ElroRia.Millenium.Network.Utils;
    using ElroRia.Moonshots.CoreNetwork;
    using ElroRia.Moonshots.Millenium.Network.Exceptions;
    using ElroRia.Moonshots.Shared;

    /// <summary>
    /// Gets blocked players query command.
    /// </summary>
    public class GetBlockedPlayersQueryCommand : ClientServerCommand<GetBlockedPlayersRequest, GetBlockedPlayersResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceId">Alliance Id</param>
        public GetBlockedPlayersQueryCommand(long allianceId) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceGetBlockedPlayersRequest)
        {
            this.Request.AllianceId = allianceId;
        }

        /// <summary>
        /// Process response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <exception cref="CommandException"></exception>
        public override void ProcessResponse(GetBlockedPlayersResponse response)
        {
            if (response.Error == null)
            {
                // The event is raised even when the list is empty, so listeners can clear their
                // display on an empty result.
                EventsManager.SendEvent(new ServerBlockedUnblockPlayersEvent().Set(response.BlockedPlayers));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // Callers catching this exception should not open another dialog, because one is
                // already shown.
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process the mock response.
        /// </summary>
        public override void ProcessMockResponse()
        {
            // An empty, zero-capacity list makes the mock report that no players are blocked.
            GetBlockedPlayersResponse response = new GetBlockedPlayersResponse()
            {
                BlockedPlayers = new List<PlayerWithMight>(0)
            };

            this.ProcessResponse(response);
        }
    }
}
