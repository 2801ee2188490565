/*
 * Sends the leaderboard protocol's current-points-in-season query under
 * PlayTestCurrentPointsInSeasonQueryId, with the request left at its default field values; the
 * response handler reads nothing from the reply and raises no error dialog.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using System;

using Com.Elroria.Millennium.Protobuf.Leaderboard;
using ElroRia.Moonshots.Shared;


namespace PELSALIA.Millennium
{
    public class GetCurrentPointsInMtfSeasonCommand : ClientServerCommand<PlayTestCurrentPointsInSeasonQueryRequest, PlayTestCurrentPointsInSeasonQueryResponse>
    {
        public GetCurrentPointsInMtfSeasonCommand() : base((int)LeaderboardProtocolMessageId.PlayTestCurrentPointsInSeasonQueryId)
        {

        }

        public override void ProcessResponse(PlayTestCurrentPointsInSeasonQueryResponse response)
        {
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException();
        }
    }
}
