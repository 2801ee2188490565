/*
 * Game event carrying one mission type's MissionData list and its refresh countdown in int
 * seconds, filled by a chaining Set.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerMissionsUpdatedEvent : GameEvent {
        public MissionType Type { get; private set; }
        public int SecondsUntilRefresh { get; private set; }
        public List<MissionData> MissionList { get; private set; }

        /// <summary>
        /// Argument order is type, list, seconds, unlike the property order, so positional callers
        /// must follow this signature.
        /// </summary>
        public ServerMissionsUpdatedEvent Set(MissionType type, List<MissionData> missionList, int secondsUntilRefresh) {
            Type = type;
            MissionList = missionList;
            SecondsUntilRefresh = secondsUntilRefresh;

            return this;
        }
    }
}
