/*
 * Event naming a region id and a bounds rectangle; both are set together through Set, which
 * returns the event for chaining.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class RegionSegmentQueryEvent : GameEvent
    {
        public int RegionId { get; private set; }
        public Rect Bounds { get; private set; }

        public RegionSegmentQueryEvent Set(int regionId, Rect bounds)
        {
            RegionId = regionId;
            Bounds = bounds;
            return this;
        }
    }
}
