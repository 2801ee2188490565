/*
 * Fetches attacks incoming on the alliance and takes no parameters. On success it raises four
 * events in order: players, alliances, marches, and the members' base defense capacities. Player
 * and alliance data go out before the marches and capacities. On error it shows a dialog, then
 * throws a CommandException.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Alliance.Rallies;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class GetAllianceIncomingAttacksCommand : ClientServerCommand<GetAllianceIncomingAttacksRequest, GetAllianceIncomingAttacksResponse>
    {
        public GetAllianceIncomingAttacksCommand()
            : base((int)CommandId.GetAllianceIncomingAttacks)
        { }

        public override void ProcessResponse(GetAllianceIncomingAttacksResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.Players));
                EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.Alliances));
                EventsManager.SendEvent(new ServerUpdateMarchesEvent().Set(response.Marches));
                // Capacities are passed as the full list the server returned, with no null or
                // empty check.
                EventsManager.SendEvent(new ServerBaseDefenseCapacityUpdateEvent().Set(response.AllyMemberBaseCapacities));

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
