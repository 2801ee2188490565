/*
 * A game event with no data; listeners react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class GetAllianceIncomingAttacksEvent : GameEvent {
        public GetAllianceIncomingAttacksEvent() { }
    }
}
