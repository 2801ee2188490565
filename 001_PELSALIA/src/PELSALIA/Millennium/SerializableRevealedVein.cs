/*
 * Extends the world-map object base with a level-and-quality asset plus maximum amount, current
 * amount and seconds-to-expire as longs.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class SerializableRevealedVein : SerializableWorldMapObject
    {
        public WodIdAsset LevelAndQuality;
        public long MaxResourceAmount;
        public long CurrentResourceAmount;
        public long SecondsToExpire;
    }
}
