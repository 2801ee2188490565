/*
 * World-map object base plus a single richness asset reference.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class SerializableUnrevealedVein : SerializableWorldMapObject
    {
        public WodIdAsset RichnessWodId;
    }
}
