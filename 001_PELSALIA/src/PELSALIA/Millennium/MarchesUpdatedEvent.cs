/*
 * Carries one batch of march changes: updated entries, removed entries and the previous March
 * messages under long keys, so listeners can compare old and new state.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchesUpdatedEvent : GameEvent {
        public MarchesUpdatedEvent() { }

        public List<UpdatedMarch> UpdatedMarches { get; private set; }
        public List<RemovedMarch> RemovedMarches { get; private set; }
        public Dictionary<long, March> OldMarches { get; private set; }
        public bool PlayerMarchesUpdated { get; set; }

        /// <summary>
        /// BattleTracker iterates UpdatedMarches, so the list must be non-null when this event is
        /// sent; PlayerMarchesUpdated defaults to false and stays publicly settable.
        /// </summary>
        public MarchesUpdatedEvent Set(List<UpdatedMarch> updatedMarches, List<RemovedMarch> removedMarches, Dictionary<long, March> oldMarches, bool playerMarchesUpdated=false) {
            PlayerMarchesUpdated = playerMarchesUpdated;
            UpdatedMarches = updatedMarches;
            RemovedMarches = removedMarches;
            OldMarches = oldMarches;
            return this;
        }
    }
}
