/*
 * Requests taking one equipment item apart using a consumable. PurchaseAndUse tells the receiver
 * whether it may buy that consumable first. Set fills all three values and returns the instance.
 */
using PELSALIA.Millennium.Crafting.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class DisassembleEquipmentRequestEvent: GameEvent
    {
        public long EquipmentId { get; private set; }
        public int ConsumableId { get; private set; }
        public bool PurchaseAndUse { get; private set; }

        public DisassembleEquipmentRequestEvent Set(long equipmentId, int consumableId, bool purchaseAndUse)
        {
            EquipmentId = equipmentId;
            ConsumableId = consumableId;
            PurchaseAndUse = purchaseAndUse;

            return this;
        }
    }
}
