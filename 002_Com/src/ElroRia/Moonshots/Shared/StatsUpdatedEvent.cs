/*
 * Event sent by StatsSystem after merging server stats; Set stores the dictionary reference it is
 * given, not a copy, and returns this.
 */
namespace ElroRia.Moonshots.Shared {
    using System.Collections.Generic;


    public sealed class StatsUpdatedEvent : GameEvent {
        public Dictionary<int, IValueStat> Stats { get; private set; }

        public StatsUpdatedEvent Set(Dictionary<int, IValueStat> newStats) {
            Stats = newStats;
            return this;
        }
    }
}
