/*
 * Server alliance update event; Set stores the list reference and returns the event, so it can be
 * built and sent in one expression.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Alliance;
using protobuf = Com.Elroria.Millennium.Protobuf.Alliance;

namespace PELSALIA.Millennium
{
    public class ServerAlliancesUpdateEvent : GameEvent
    {
        public List<Alliance> Alliances;
        public ServerAlliancesUpdateEvent Set(List<Alliance> alliances)
        {
            Alliances = alliances;
            return this;
        }
    }
}
