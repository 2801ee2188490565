/*
 * Game event carrying the started missions as a MissionData list plus the int seconds until
 * missions refresh; public setters allow direct assignment besides the chaining Set.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Missions;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerInitializeStartedMissionsEvent : GameEvent {
        public int MissionRefreshSecondsRemaining { get; set; }
        public List<MissionData> StartedMissions { get; set; }

        /// <summary>
        /// The list is kept by reference, so later changes by the caller show through the event.
        /// </summary>
        public ServerInitializeStartedMissionsEvent Set(int missionRefreshSecondsRemaining,
            List<MissionData> startedMissions
        ) {
            MissionRefreshSecondsRemaining = missionRefreshSecondsRemaining;
            StartedMissions = startedMissions;

            return this;
        }
    }
}
