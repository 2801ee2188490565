/*
 * Server base defence capacity update event; Set keeps the list reference and returns the same
 * event, so it can be created and sent in one expression.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using protobuf = Com.Elroria.Millennium.Protobuf.Worldmap;

namespace PELSALIA.Millennium
{
    public class ServerBaseDefenseCapacityUpdateEvent : GameEvent
    {
        public List<BaseDefenseCapacity> BaseDefenseCapacities;
        public ServerBaseDefenseCapacityUpdateEvent Set(List<BaseDefenseCapacity> baseDefenseCapacities)
        {
            BaseDefenseCapacities = baseDefenseCapacities;
            return this;
        }
    }
}
