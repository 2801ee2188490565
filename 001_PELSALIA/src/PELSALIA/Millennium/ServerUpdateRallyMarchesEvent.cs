/*
 * Carries two lists of March messages, general and incoming, both assigned by one call to Set,
 * which returns the same instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerUpdateRallyMarchesEvent : GameEvent {
        public ServerUpdateRallyMarchesEvent() { }

        public List<March> Marches {
            get; private set;
        }

        public List<March> IncomingMarches {
            get; private set;
        }

        public ServerUpdateRallyMarchesEvent Set(List<March> marches, List<March> incomingMarches) {
            Marches = marches;
            IncomingMarches = incomingMarches;
            return this;
        }
    }
}
