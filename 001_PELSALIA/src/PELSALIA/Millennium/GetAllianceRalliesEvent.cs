/*
 * A game event carrying an alliance id; Set assigns the public field and returns the same instance
 * for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class GetAllianceRalliesEvent : GameEvent {
        public long AllianceId;
        
        public GetAllianceRalliesEvent() { }

        public GetAllianceRalliesEvent Set(long allianceId) {
            AllianceId = allianceId;
            return this;
        }
    }
}
