/*
 * Event with two public Rect fields and no Set; callers assign them directly.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class WorldMapVisibleRegionUpdatedEvent : GameEvent
    {
        public Rect VisibleRegion;
        public Rect VisibleRegionGlobal;
    }
}
