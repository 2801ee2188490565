/*
 * Requests one alliance's profile by id. On success it publishes the alliance, its profile stats
 * converted to value stats, and its might leaderboard entries together in a single event. An error
 * reply opens the error dialog and throws a CommandException. No mock reply exists, so mock mode
 * throws NotImplementedException.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;

namespace PELSALIA.Millennium
{
    public class AllianceProfileQueryCommand : ClientServerCommand<AllianceProfileQueryRequest, AllianceProfileQueryResponse>
    {
        public AllianceProfileQueryCommand(long allianceId) : base(((int) GooglePlayServicesWorldQueryHandlingMessageCode.WORLD_QUERY_MSGID_ALLIANCE_PROFILE_REQ))
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(AllianceProfileQueryResponse response)
        {
            if (response.Error == null)
            {
                // All three parts come from the same reply, so listeners receive the whole profile
                // in one update.
                EventsManager.SendEvent(new ServerAllianceProfileUpdatedEvent().Set(
                    response.Alliance,
                    response.ProfileStats.ToValueStatList(),
                    response.MightLeaderboardEntries
                ));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("AllianceProfileQueryCommand is too complex to mock");
        }
    }
}
