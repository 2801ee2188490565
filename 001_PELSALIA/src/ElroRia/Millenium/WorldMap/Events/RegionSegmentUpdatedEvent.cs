/*
 * Event carrying two lists of world map objects, one added or updated and one removed. Unlike
 * ObservedRegionSegmentUpdatedEvent, removals are full objects; Set keeps both list references.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class RegionSegmentUpdatedEvent : GameEvent
    {
        public List<WorldMapObject> AddedOrUpdatedObjects { get; private set; }
        public List<WorldMapObject> RemovedObjects { get; private set; }
        public RegionSegmentUpdatedEvent Set(List<WorldMapObject> addedOrUpdatedObjects, List<WorldMapObject> removedObjects)
        {
            AddedOrUpdatedObjects = addedOrUpdatedObjects;
            RemovedObjects = removedObjects;
            return this;
        }
    }
}
