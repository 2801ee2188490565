/*
 * Event wrapping a stat list; StatsSystem merges it into its own stats. Set stores the list and
 * returns this.
 */
namespace ElroRia.Moonshots.Shared {
    using System.Collections.Generic;


    public sealed class ServerStatsUpdatedEvent : GameEvent {
        public List<IValueStat> Stats { get; private set; }

        public ServerStatsUpdatedEvent Set(List<IValueStat> stats) {
            Stats = stats;
            return this;
        }
    }
}
