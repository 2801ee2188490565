/*
 * Event asking the city to focus a slot: either a given slot id, or a free slot for a building
 * characteristic, as chosen by ShouldFindAvailableSlotByType.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Millenium.Buildings.Events
{
    public class FocusCitySlotEvent : GameEvent
    {
        public IBuildingCharacteristicWod BuildingCharacteristicToFindSlotFor { get; private set; }
        public int SlotId { get; private set; }
        public bool ShouldFindAvailableSlotByType { get; private set; }
        
        public FocusCitySlotEvent AvailableSlotForBuilding(IBuildingCharacteristicWod buildingCharacteristicWod)
        {
            ShouldFindAvailableSlotByType = true;
            BuildingCharacteristicToFindSlotFor = buildingCharacteristicWod;
            return this;
        }

        /// <summary>
        /// Each builder sets only its own target field, so on a reused instance the other field
        /// keeps its old value; only the flag tells which one applies.
        /// </summary>
        public FocusCitySlotEvent BySlotId(int slotId)
        {
            ShouldFindAvailableSlotByType = false; 
            SlotId = slotId;
            return this;
        }
    }
}
