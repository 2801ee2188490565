/*
 * A game event carrying a list of March messages; Set keeps the given list reference and returns
 * the instance, so creation and assignment chain.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class IncomingAttacksChangedEvent : GameEvent {
        public List<March> Marches;

        public IncomingAttacksChangedEvent() { }

        public IncomingAttacksChangedEvent Set(List<March> marches) {
            Marches = marches;
            return this;
        }
    }
}
