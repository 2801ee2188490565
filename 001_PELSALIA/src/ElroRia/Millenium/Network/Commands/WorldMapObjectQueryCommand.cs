/*
 * Asks the server for a set of world map objects by id and turns the reply into events. A
 * successful reply always raises ServerWorldMapObjectQueryEvent with the objects and the ids
 * reported as under attack. An error opens a dialog and then throws a CommandException carrying
 * the error and MessageId.
 */
using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Commands
{
    public class WorldMapObjectQueryCommand : ClientServerCommand<WorldMapObjectQueryRequest, WorldMapObjectQueryResponse>
    {
        public WorldMapObjectQueryCommand(List<long> worldMapObjectIds, bool shouldIndicateIfEntitiesAreUnderAttack, bool shouldQueryTroopCapacity) : base((int)GameCommands.WorldMapObjectQuery)
        {
            Request.WorldMapObjectIds = worldMapObjectIds;
            Request.ShouldIndicateIfEntitiesAreUnderAttack = shouldIndicateIfEntitiesAreUnderAttack;
            Request.ShouldQueryTroopCapacity = shouldQueryTroopCapacity;
        }

        public override void ProcessResponse(WorldMapObjectQueryResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerWorldMapObjectQueryEvent().Set(response.WorldMapObject, response.WorldMapObjectsUnderAttackIds));
                // This depends on the response's DidQueryTroopCapacity flag, not on the request
                // flag set in the constructor, so the capacity event fires only when the server
                // reports that capacities were included.
                if(response.DidQueryTroopCapacity)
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
            throw new NotImplementedException();
        }
    }
}
