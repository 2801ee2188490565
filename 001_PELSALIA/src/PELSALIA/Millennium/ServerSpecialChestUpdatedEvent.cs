/*
 * Carries a list of special chests to event listeners; `Set` stores the list and returns the event
 * so it can be sent inline.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerSpecialChestUpdatedEvent : GameEvent
    {
        public List<SpecialChest> SpecialChests { get; set; }

        public ServerSpecialChestUpdatedEvent Set(List<SpecialChest> specialChests)
        {
            SpecialChests = specialChests;
            return this;
        }
    }
}
