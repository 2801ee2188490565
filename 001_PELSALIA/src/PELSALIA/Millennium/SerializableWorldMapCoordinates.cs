/*
 * Pairs a region number with a tile position asset and converts both into a WorldMapCoordinates
 * value. Position must be assigned.
 */
using System;
using ElroRia.Millenium.WorldMap;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableWorldMapCoordinates
    {
        public int                      Region;
        public SerializableTilePosition Position;

        public WorldMapCoordinates ToWorldMapCoordinates()
        {
            return new WorldMapCoordinates(Region, Position.X, Position.Y);
        }
    }
}
