/*
 * Game event identifying a collected mission by long id and MissionType; Set takes id first and
 * type second, and returns the instance.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerCollectedMissionEvent : GameEvent {
        public long MissionId { get; private set; }

        public MissionType MissionType { get; private set; }

        public ServerCollectedMissionEvent Set(long missionId, MissionType missionType) {
            MissionType = missionType;
            MissionId = missionId;

            return this;
        }
    }
}
