/*
 * Serializable pair of a building id and the slot it sits in; a BuildingId of -1 marks the slot as
 * empty.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Data
{
    [Serializable]
    public sealed class Building : IBuilding
    {
        public int BuildingId { get; set; }
        public int SlotId { get; set; }
        public bool IsEmpty => BuildingId == -1;
    }
}
