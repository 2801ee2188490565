/*
 * A game event carrying a list of march ids; Set stores the caller's list reference, not a copy.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class GetMarchesEvent : GameEvent {
        public List<long> MarchIds;

        public GetMarchesEvent() { }

        public GetMarchesEvent Set(List<long> marchIds) {
            this.MarchIds = marchIds;
            return this;
        }
    }
}
