/*
 * Carries a recall request: base id, march id, a consumable id and whether to purchase and use it,
 * all set together by Set.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class RecallMarchEvent : GameEvent {
        public RecallMarchEvent() { }

        public int ConsumableWodId {
            get; private set;
        }

        public long BaseId {
            get; private set;
        }

        public long MarchId {
            get; private set;
        }

        public bool PurchaseAndUse {
            get; private set;
        }

        /// <summary>
        /// The parameter order is base, march, consumable, unlike SpeedUpMarchEvent.Set, which
        /// takes the consumable before the march id.
        /// </summary>
        public RecallMarchEvent Set(long baseId, long marchId, int consumableWodId, bool purchaseAndUse = false) {
            ConsumableWodId = consumableWodId;
            BaseId = baseId;
            MarchId = marchId;
            PurchaseAndUse = purchaseAndUse;
            return this;
        }
    }
}
