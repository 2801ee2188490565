/*
 * Sends the leaderboard top-players query for the season id given to the constructor, under
 * PlayTestTopPlayersOfSeasonQueryId. The response handler has no body, so the reply is not stored
 * and errors raise no dialog or exception here.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using System;
using ElroRia.Moonshots.CoreNetwork;
using Com.Elroria.Millennium.Protobuf.Leaderboard;


namespace PELSALIA.Millennium
{
    public class GetTopPlayersOfMtfSeasonCommand : ClientServerCommand<PlayTestTopPlayersOfSeasonQueryRequest, PlayTestTopPlayersOfSeasonQueryResponse>
    {
        public GetTopPlayersOfMtfSeasonCommand(long seasonId) : base((int)LeaderboardProtocolMessageId.PlayTestTopPlayersOfSeasonQueryId)
        {
            Request.SeasonId = seasonId;
        }

        public override void ProcessResponse(PlayTestTopPlayersOfSeasonQueryResponse response)
        {
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException();
        }
    }
}
