/*
 * Abstract base that gives world-map objects an object type asset and a tile position.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public abstract class SerializableWorldMapObject
    {
        public WodIdAsset ObjectType;
        public SerializableTilePosition Position;
    }
}
