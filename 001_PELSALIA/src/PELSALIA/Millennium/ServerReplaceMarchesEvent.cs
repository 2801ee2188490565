/*
 * A game event carrying a list of March messages; Set stores the list reference and returns the
 * same instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerReplaceMarchesEvent : GameEvent {
        public ServerReplaceMarchesEvent() { }

        public List<March> Marches {
            get; private set;
        }

        public ServerReplaceMarchesEvent Set(List<March> marches) {
            Marches = marches;
            return this;
        }
    }
}
