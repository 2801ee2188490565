/*
 * A game event naming one base id and a list of march ids, both assigned together by the chainable
 * Set; the list is stored by reference.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class KickDefendingMarchesEvent : GameEvent {
        public long BaseId;
        public List<long> MarchIds;

        public KickDefendingMarchesEvent() { }

        public KickDefendingMarchesEvent Set(long baseId, List<long> marchIds) {
            BaseId = baseId;
            MarchIds = marchIds;
            return this;
        }
    }
}
