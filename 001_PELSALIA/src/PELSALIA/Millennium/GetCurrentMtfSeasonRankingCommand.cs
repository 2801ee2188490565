/*
 * Requests the current MTF season's player ranking for the region of the player's base, one page
 * of up to 100 entries from offset 0, and hands the returned players to the season held by
 * MtfSystem. Errors open an error dialog before a CommandException with this message id is thrown.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using System;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mtf;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.CoreNetwork;

namespace PELSALIA.Millennium
{
    public class GetCurrentMtfSeasonRankingCommand : ClientServerCommand<CurrentSeasonRankingQueryRequest, CurrentSeasonRankingQueryResponse>
    {
        public GetCurrentMtfSeasonRankingCommand() : base((int)MtfProtocolMessageId.MtfCurrentSeasonRanking)
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();

            Request.RegionId = worldMapSystem.PlayerBasePosition.RegionId;
            Request.Limit = 100;
            Request.Offset = 0;
        }

        public override void ProcessResponse(CurrentSeasonRankingQueryResponse response)
        {
            if (response.Error == null)
            {
                // Relies on MtfSystem already holding a current season; a null CurrentSeason would
                // throw here.
                Systems.Get<MtfSystem>().CurrentSeason.SetPlayers(response.PlayersInRanking);
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, this.MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException();
        }
    }
}
