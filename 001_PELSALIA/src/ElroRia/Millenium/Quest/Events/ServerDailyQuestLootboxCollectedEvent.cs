/*
 * Game event carrying a list of Quantity values; Set stores the caller's list reference, not a
 * copy, and returns the instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Quest.Events
{
    public class ServerDailyQuestLootboxCollectedEvent : GameEvent
    {
        public List<Quantity> ConsumableList { get; private set; }

        public ServerDailyQuestLootboxCollectedEvent Set(List<Quantity> consumableList) {
            ConsumableList = consumableList;

            return this;
        }
    }
}
