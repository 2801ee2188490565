/*
 * Event carrying the world-map objects reported as scannable; Set stores the given list reference,
 * not a copy, and returns the instance for chaining.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium
{
    public class ServerScanableWorldmapObjectsUpdatedEvent : GameEvent
    {
        public List<WorldMapObject> ScanableWorldMapObjects { get; private set; }

        public ServerScanableWorldmapObjectsUpdatedEvent Set(List<WorldMapObject> scanableWorldMapObjects)
        {
            ScanableWorldMapObjects = scanableWorldMapObjects;
            return this;
        }
    }
}
