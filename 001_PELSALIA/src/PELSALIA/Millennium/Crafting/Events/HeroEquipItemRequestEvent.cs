/*
 * Requests changing whether one equipment item, identified by id, is worn; Set stores the Equip
 * flag and returns the instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public sealed class HeroEquipItemRequestEvent : GameEvent
    {
        public long EquipmentId { get; private set; }
        public bool Equip { get; private set; }

        public HeroEquipItemRequestEvent Set(long equipmentId, bool isEquipItem)
        {
            EquipmentId = equipmentId;
            Equip = isEquipItem;
            return this;
        }
    }
}
