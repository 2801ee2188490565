/*
 * Event reporting a region's update: the region id, a bounds rectangle and the world map objects
 * for it. Set stores all three, keeping the caller's list reference, and returns the event for
 * chaining.
 */
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using UnityEngine;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
    public class ServerRegionSegmentUpdatedEvent : GameEvent
    {
        public int RegionId { get; private set; }
        public Rect BoundsRect { get; private set; }
        public List<WorldMapObject> WorldMapObjects { get; private set; }

        public ServerRegionSegmentUpdatedEvent Set(int regionId, Rect boundsRect, List<WorldMapObject> worldMapObjects)
        {
            RegionId = regionId;
            BoundsRect = boundsRect;
            WorldMapObjects = worldMapObjects;
            return this;
        }
    }
}
