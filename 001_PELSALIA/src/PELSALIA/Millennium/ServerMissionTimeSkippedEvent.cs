/*
 * Game event pairing a MissionType with one MissionData, both filled by Set, which returns the
 * instance; the mission object is kept by reference, not copied.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerMissionTimeSkippedEvent : GameEvent {
        public MissionType Type { get; private set; }

        public MissionData Mission { get; private set; }

        public ServerMissionTimeSkippedEvent Set(
            MissionType type,
            MissionData mission
        ) {
            Type = type;
            Mission = mission;

            return this;
        }
    }
}
