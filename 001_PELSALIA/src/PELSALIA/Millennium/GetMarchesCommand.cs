/*
 * Fetches specific marches by id together with player and alliance data. On success it raises
 * players, alliances and marches in that order. On error it shows a dialog, then throws a
 * CommandException.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Marches;
using System.Collections.Generic;
using ElroRia.Millenium.Network.Utils;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Alliance;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class GetMarchesCommand : ClientServerCommand<GetMarchesRequest, GetMarchesResponse>
    {
        public GetMarchesCommand(List<long> marchIds)
            : base((int)CommandId.GetMarches)
        {
            Request.MarchIds = marchIds;
        }

        public override void ProcessResponse(GetMarchesResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.Players));
                EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.Alliances));
                EventsManager.SendEvent(new ServerUpdateMarchesEvent().Set(response.Marches));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            // The mock builds a response with empty march, player and alliance lists and no Error
            // assigned. It then runs the response through ProcessResponse the same way a server
            // reply would go.
            GetMarchesResponse response = new GetMarchesResponse()
            {
                Marches = new List<March>(),
                Players = new List<Player>(),
                Alliances = new List<Alliance>()
            };
            ProcessResponse(response);
        }
    }
}
