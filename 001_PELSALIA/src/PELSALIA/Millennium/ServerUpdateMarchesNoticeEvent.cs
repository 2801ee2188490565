/*
 * Carries one notice of march changes as two lists, added or updated entries and removed entries.
 * Set assigns both references in one call and returns the same instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerUpdateMarchesNoticeEvent : GameEvent {
        public ServerUpdateMarchesNoticeEvent() { }

        public List<UpdatedMarch> AddedOrUpdatedMarches {
            get; private set;
        }

        public List<RemovedMarch> RemovedMarches {
            get; private set;
        }

        public ServerUpdateMarchesNoticeEvent Set(List<UpdatedMarch> addedOrUpdatedMarches, List<RemovedMarch> removedMarches) {
            AddedOrUpdatedMarches = addedOrUpdatedMarches;
            RemovedMarches = removedMarches;
            return this;
        }
    }
}
