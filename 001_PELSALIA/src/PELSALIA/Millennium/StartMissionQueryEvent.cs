/*
 * Game event carrying a long mission id, settable directly or through the chaining Set.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class StartMissionQueryEvent : GameEvent {
        public long MissionId { get; set; }

        public StartMissionQueryEvent Set(long missionId) {
            MissionId = missionId;

            return this;
        }
    }
}
