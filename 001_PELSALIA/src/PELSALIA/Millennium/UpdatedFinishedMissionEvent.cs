/*
 * Game event naming a MissionType; only Set can assign it, and Set returns the same instance for
 * chaining.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class UpdatedFinishedMissionEvent : GameEvent {
        public MissionType MissionType { get; private set; }

        public UpdatedFinishedMissionEvent Set(MissionType missionType) {
            MissionType = missionType;

            return this;
        }
    }
}
