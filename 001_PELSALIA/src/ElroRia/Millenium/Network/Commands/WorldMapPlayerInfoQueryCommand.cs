/*
 * Requests world map info for one player and raises WorldMapPlayerInfoUpdatedEvent with a
 * WorldMapPlayerInfo built from the reply. On an error it throws a CommandException without
 * opening a dialog.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using System;

namespace ElroRia.Millenium.Network.Commands
{
    public class WorldMapPlayerInfoQueryCommand : ClientServerCommand<WorldMapPlayerInfoRequest, WorldMapPlayerInfoResponse>
    {
        /// <summary>
        /// Kept so the built info carries the id the request was made for; that id is taken from
        /// here, not from the response.
        /// </summary>
        private long _playerId;

        public WorldMapPlayerInfoQueryCommand(long playerId) : base((int)GameCommands.WorldMapPlayerInfoQuery)
        {
            _playerId = playerId;
            Request.PlayerId = playerId;
        }

        public override void ProcessResponse(WorldMapPlayerInfoResponse response)
        {
            if (response.Error == null)
            {
                var playerInfo = new WorldMapPlayerInfo().Set(_playerId, response.PlayerInfoData, response.AllianceInfoData, response.CanBeRecruited);
                EventsManager.SendEvent(new WorldMapPlayerInfoUpdatedEvent().Set(playerInfo));
            }
            else
            {
                // The exception carries the server error and this command's MessageId.
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException();
        }
    }
}
