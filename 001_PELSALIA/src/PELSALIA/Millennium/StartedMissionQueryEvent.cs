/*
 * Game event naming a MissionType; the private setter means only Set changes it, and Set returns
 * the instance.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class StartedMissionQueryEvent : GameEvent {
        public MissionType MissionType { get; private set; }

        public StartedMissionQueryEvent Set(MissionType missionType) {
            MissionType = missionType;

            return this;
        }
    }
}
