/*
 * Fetches the current MTF season for the region of the player's base and, when one exists, builds
 * an MtfSeason from the season plus the player and alliance rankings and hands it to
 * MtfSystem.UpdateSeason. Errors open an error dialog and then throw a CommandException.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using System;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Mtf;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetCurrentSeasonScoreCommand : ClientServerCommand<CurrentSeasonQueryRequest, CurrentSeasonQueryResponse>
    {
        public GetCurrentSeasonScoreCommand() : base((int)MtfProtocolMessageId.MtfCurrentSeason)
        {
            WorldMapSystem worldMapSystem = Systems.Get<WorldMapSystem>();

            Request.RegionId = worldMapSystem.PlayerBasePosition.RegionId;
        }

        public override void ProcessResponse(CurrentSeasonQueryResponse response)
        {
            if (response.Error == null)
            {
                // A successful reply with no season changes nothing, so whatever season MtfSystem
                // already holds stays in place.
                if (response.Season != null)
                {
                    MtfSeason result = new MtfSeason(response.Season, response.PlayerRanking, response.AllianceRanking);

                    Systems.Get<MtfSystem>().UpdateSeason(result);
                }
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
