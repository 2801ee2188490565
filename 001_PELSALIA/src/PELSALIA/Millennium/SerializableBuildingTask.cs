/*
 * Serializable record of a building slot, a building asset and the seconds remaining as a long.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableBuildingTask
    {
        public WodIdAsset BuildingSlot;
        public WodIdAsset Building;
        public long SecondsRemaining;
    }
}
