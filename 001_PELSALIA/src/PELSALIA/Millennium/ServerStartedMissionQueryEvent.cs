/*
 * Game event carrying one started mission as MissionData, stored by Set as a reference and
 * returned for chaining.
 */
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerStartedMissionQueryEvent : GameEvent {
        public MissionData Mission { get; private set; }

        public ServerStartedMissionQueryEvent Set(MissionData mission) {
            Mission = mission;

            return this;
        }
    }
}
