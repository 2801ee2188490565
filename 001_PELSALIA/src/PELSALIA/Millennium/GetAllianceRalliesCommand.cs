/*
 * Fetches the rallies of one alliance by id. On success it raises player and alliance updates
 * first, then one rally event. On error it shows a dialog, then throws a CommandException.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Alliance.Rallies;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class GetAllianceRalliesCommand : ClientServerCommand<GetAllianceRalliesRequest, GetAllianceRalliesResponse>
    {
        public GetAllianceRalliesCommand(long allianceId)
            : base((int)CommandId.GetAllianceRallies)
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(GetAllianceRalliesResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.Players));
                EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.Alliances));
                // One event carries both the alliance's rally marches and the incoming march list,
                // so listeners update both from the same response.
                EventsManager.SendEvent(new ServerUpdateRallyMarchesEvent().Set(response.Marches, response.IncomingMarch));
            }
            else
            {
                CommandsUtils.OpenErrorDialog(response.Error);
                throw new CommandException(response.Error, MessageId);
            }
        }

        public override void ProcessMockResponse()
        {
            throw new System.NotImplementedException();
        }
    }
}
