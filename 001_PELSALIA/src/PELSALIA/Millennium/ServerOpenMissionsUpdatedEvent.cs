/*
 * Game event carrying counts of open and finished daily and alliance missions plus a refresh
 * countdown in seconds, all ints filled in one Set call that returns the instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ServerOpenMissionsUpdatedEvent : GameEvent
    {
        public int SecondsUntilRefresh { get; private set; }
        public int OpenDailyMissions { get; private set; }
        public int OpenAllianceMissions { get; private set; }
        public int FinishedAllianceMissions { get; private set; }
        public int FinishedDailyMissions { get; private set; }

        /// <summary>
        /// Arguments run open daily, open alliance, finished alliance, finished daily; since all
        /// five are int, swapping two positional arguments compiles and silently misfiles the
        /// counts.
        /// </summary>
        public ServerOpenMissionsUpdatedEvent Set(int secondsUntilRefresh, int openDailyMissions, int openAllianceMissions, int finishedAllianceMissions, int finishedDailyMissions)
        {
            SecondsUntilRefresh = secondsUntilRefresh;
            OpenAllianceMissions = openAllianceMissions;
            OpenDailyMissions = openDailyMissions;
            FinishedAllianceMissions = finishedAllianceMissions;
            FinishedDailyMissions = finishedDailyMissions;

            return this;
        }
    }
}
