/*
 * Serializable pair of asset references naming a building and a slot.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class SerializableBuilding
    {
        public WodIdAsset Building;
        public WodIdAsset Slot;
    }
}
