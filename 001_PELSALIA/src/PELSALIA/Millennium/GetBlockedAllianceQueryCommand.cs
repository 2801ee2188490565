/*
 * Asks the server for the blocked alliances of the alliance whose id it is given, and publishes
 * the returned list in a single event. The request holds only the alliance id. On an error reply
 * it shows a dialog and then throws a command exception with this command's message id. Mock
 * processing runs an empty list through the same handler, so listeners still receive an event.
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
    /// Gets blocked alliance query
    /// </summary>
    public class GetBlockedAllianceQueryCommand : ClientServerCommand<GetBlockedAlliancesRequest, GetBlockedAlliancesResponse>
    {
        /// <summary>
        /// Initializer
        /// </summary>
        /// <param name="allianceId">Alliance Id</param>
        public GetBlockedAllianceQueryCommand(long allianceId) :
            base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.AllianceGetBlockedAlliancesRequest)
        {
            this.Request.AllianceId = allianceId;
        }

        /// <summary>
        /// Process the server response of GetBlockedAllianceQueryCommand
        /// </summary>
        /// <param name="response">The response.</param>
        public override void ProcessResponse(GetBlockedAlliancesResponse response)
        {
            if (response.Error == null)
            {
                // The whole list from the reply goes into one event; an empty list still raises
                // it.
                EventsManager.SendEvent(new ServerBlockedUnblockAllianceEvent().Set(response.BlockedAlliances));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                // The throw follows the dialog, so callers that catch it must not show the error
                // again.
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        /// <summary>
        /// Process the mock response.
        /// </summary>
        public override void ProcessMockResponse()
        {
            // Zero capacity means the mock always reports no blocked alliances.
            GetBlockedAlliancesResponse response = new GetBlockedAlliancesResponse()
            {
                BlockedAlliances = new List<Alliance>(0)
            };

            this.ProcessResponse(response);
        }
    }
}
