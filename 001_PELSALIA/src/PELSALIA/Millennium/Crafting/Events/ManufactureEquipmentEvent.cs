/*
 * Requests crafting equipment at one level id from a list of material ids; IsInstant flags an
 * immediate finish. Set fills all three values and returns the instance. The list is kept by
 * reference.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class ManufactureEquipmentEvent : GameEvent
    {
        public int EquipmentLevelId { get; private set; }
        
        public List<int> Materials { get; private set; }
        
        public bool IsInstant { get; private set; }

        public ManufactureEquipmentEvent Set(int equipmentLevelId, List<int> materials, bool isInstant)
        {
            EquipmentLevelId = equipmentLevelId;
            Materials = materials;
            IsInstant = isInstant;
            return this;
        }
    }
}
