/*
 * Game event naming one MissionType; Set stores it and returns the instance, so creation and
 * filling chain.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MissionsUpdatedEvent : GameEvent {
        public MissionType MissionType { get; private set; }

        public MissionsUpdatedEvent Set(MissionType missionType) {
            MissionType = missionType;

            return this;
        }
    }
}
