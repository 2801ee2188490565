/*
 * A game event carrying a list of March messages; Set stores the caller's list by reference and
 * returns the same instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerUpdateRegionSegmentMarchesEvent : GameEvent {
        public ServerUpdateRegionSegmentMarchesEvent() { }

        public List<March> Marches {
            get; private set;
        }

        public ServerUpdateRegionSegmentMarchesEvent Set(List<March> marches) {
            Marches = marches;
            return this;
        }
    }
}
