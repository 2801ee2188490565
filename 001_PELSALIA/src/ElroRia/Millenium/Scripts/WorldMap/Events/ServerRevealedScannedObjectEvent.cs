/*
 * Event holding one world map object in RevealedWorldMapObject; the setter is private, so only Set
 * writes it, and Set returns the event.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.WorldMap.Events
{
    public class ServerRevealedScannedObjectEvent : GameEvent
    {
        public WorldMapObject RevealedWorldMapObject { get; private set; }

        public ServerRevealedScannedObjectEvent Set(WorldMapObject revealedWorldMapObject)
        {
            RevealedWorldMapObject = revealedWorldMapObject;
            return this;
        }
    }
}
