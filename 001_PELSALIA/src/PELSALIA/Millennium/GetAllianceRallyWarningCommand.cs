/*
 * Asks the server for the alliance's current rally warning. When the response has no March,
 * nothing is raised at all. With a March it raises, in order, players, alliances, the march as a
 * one-item list, an optional defense capacity, and last the rally warning itself. Errors show a
 * dialog and then throw a CommandException.
 */
using ElroRia.Moonshots;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Alliance.Rallies;
using System.Collections.Generic;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

namespace PELSALIA.Millennium
{
    public class GetAllianceRallyWarningCommand : ClientServerCommand<GetAllianceRallyWarningRequest, GetAllianceRallyWarningResponse>
    {
        public GetAllianceRallyWarningCommand()
            : base((int)CommandId.GetAllianceRallyWarning)
        {
        }

        public override void ProcessResponse(GetAllianceRallyWarningResponse response)
        {
            if (response.Error == null)
            {
                // A null March with no error is a silent success, and even the players and
                // alliances in the response are not sent.
                if (response.March != null)
                {
                    EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.Players));
                    EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.Alliances));
                    // The marches event takes a list, so the single march is wrapped; the same
                    // March object is passed again to the warning event below.
                    EventsManager.SendEvent(new ServerUpdateMarchesEvent().Set(new List<Com.Elroria.Millennium.Protobuf.Marches.March>() { response.March }));
                    // When the capacity is absent its event is skipped, but the warning event
                    // still fires.
                    if (response.AllyMemberBaseCapacity != null)
                    {
                        EventsManager.SendEvent(new ServerBaseDefenseCapacityUpdateEvent().Set(new List<Com.Elroria.Millennium.Protobuf.Worldmap.BaseDefenseCapacity>() { response.AllyMemberBaseCapacity }));
                    }
                    EventsManager.SendEvent(new ServerAllianceRallyWarningUpdateEvent().Set(response.March));
                }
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
