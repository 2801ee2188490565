/*
 * Game event carrying a MissionType and its refreshed MissionData list; setters are public, and
 * Set keeps the caller's list reference and returns the instance.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerRefreshedMissionsQueryEvent : GameEvent {
        public MissionType Type { get; set; }
        public List<MissionData> MissionList { get; set; }

        public ServerRefreshedMissionsQueryEvent Set(MissionType type, List<MissionData> missionList) {
            Type = type;
            MissionList = missionList;

            return this;
        }
    }
}
