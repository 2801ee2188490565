/*
 * Event describing a segment change as three collections: added or updated objects, removed-object
 * records, and a dictionary of old objects keyed by long. Set keeps the caller's references, so
 * later edits to those collections show through the event.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class ObservedRegionSegmentUpdatedEvent : GameEvent
    {
        public List<WorldMapObject> AddedOrUpdatedObjects { get; private set; }
        public List<RemovedWorldMapObject> RemovedObjects { get; private set; }
        public Dictionary<long, WorldMapObject> OldObjects { get; private set; }

        public ObservedRegionSegmentUpdatedEvent Set(List<WorldMapObject> addedOrUpdatedObjects, List<RemovedWorldMapObject> removedObjects, Dictionary<long, WorldMapObject> oldObjects)
        {
            AddedOrUpdatedObjects = addedOrUpdatedObjects;
            RemovedObjects = removedObjects;
            OldObjects = oldObjects;
            return this;
        }
    }
}
