/*
 * Event carrying an IWorldmapCameraFollowObject for the world map camera to follow; Set stores it
 * and returns the event.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Events
{
    public class WorldMapCameraFollowEvent : GameEvent
    {
        public IWorldmapCameraFollowObject FollowObject { get; private set; }

        public WorldMapCameraFollowEvent Set(IWorldmapCameraFollowObject followObject)
        {
            FollowObject = followObject;
            return this;
        }
    }
}
