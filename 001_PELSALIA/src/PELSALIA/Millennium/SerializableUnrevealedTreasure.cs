/*
 * World-map object base plus a single level-and-quality asset reference.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class SerializableUnrevealedTreasure : SerializableWorldMapObject
    {
        public WodIdAsset LevelAndQuality;
    }
}
