/*
 * Fetches the current player's marches and takes no parameters. On success it raises player and
 * alliance updates, then one event carrying the player's marches, the incoming marches and the
 * marches defending the base. On error it shows a dialog, then throws a CommandException.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Network.Utils;
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class GetPlayerMarchesCommand : ClientServerCommand<GetPlayerMarchesRequest, GetPlayerMarchesResponse>
    {
        public GetPlayerMarchesCommand()
            : base((int)CommandId.GetPlayerMarches)
        {
        }

        public override void ProcessResponse(GetPlayerMarchesResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.Players));
                EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.Alliances));
                // The three march lists travel together in one event, so listeners can refresh
                // outgoing, incoming and defending marches from one snapshot.
                EventsManager.SendEvent(new ServerUpdatePlayerMarchesEvent().Set(response.Marches, response.IncomingMarch, response.DefendingBaseMarches));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            // The mock fills only Marches and IncomingMarch with empty lists. Players, Alliances
            // and DefendingBaseMarches are left unassigned, so listeners receive whatever defaults
            // the response type gives them.
            List<March> marches = new List<March>();
            List<March> incomingMarches = new List<March>();

            GetPlayerMarchesResponse response = new GetPlayerMarchesResponse()
            {
                Marches = marches,
                IncomingMarch = incomingMarches
            };
            ProcessResponse(response);
        }
    }
}
