/*
 * Game event carrying a mission type, a consumable id and a purchase-and-use flag; its setters are
 * public, so fields can also be assigned directly instead of through Set.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class RefreshMissionTypeEvent : GameEvent {
        public MissionType Type { get; set; }
        public int ConsumableWodId { get; set; }
        public bool PurchaseAndUse { get; set; }

        public RefreshMissionTypeEvent Set(MissionType type, int consumableWodId, bool purchaseAndUse) {
            Type = type;
            ConsumableWodId = consumableWodId;
            PurchaseAndUse = purchaseAndUse;

            return this;
        }
    }
}
