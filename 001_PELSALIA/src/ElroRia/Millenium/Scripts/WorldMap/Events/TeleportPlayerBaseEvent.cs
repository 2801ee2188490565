/*
 * Event pairing a consumable id with target base coordinates. Unlike most of these events, its
 * setters are public, so fields can be assigned without Set, which returns the event.
 */
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
    public class TeleportPlayerBaseEvent : GameEvent
    {
        public int ConsumableId { get; set; }
        public WorldMapCoordinates NewBaseCoordinates { get; set; }

        public TeleportPlayerBaseEvent Set(int consumableId, WorldMapCoordinates newCoordinates)
        {
            ConsumableId = consumableId;
            NewBaseCoordinates = newCoordinates;
            return this;
        }
    }
}
