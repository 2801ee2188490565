/*
 * Carries a speed-up request: base id, consumable id, march id and a purchase flag. MarchTask
 * sends one of these for each consumable the player chooses.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class SpeedUpMarchEvent : GameEvent {
        public SpeedUpMarchEvent() { }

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
        /// The consumable id comes before the march id here, the reverse of RecallMarchEvent.Set;
        /// purchaseAndUse defaults to false.
        /// </summary>
        public SpeedUpMarchEvent Set(long baseId, int consumableWodId, long marchId, bool purchaseAndUse = false) {
            ConsumableWodId = consumableWodId;
            BaseId = baseId;
            MarchId = marchId;
            PurchaseAndUse = purchaseAndUse;
            return this;
        }
    }
}
