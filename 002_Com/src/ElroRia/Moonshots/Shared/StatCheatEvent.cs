/*
 * Event carrying stat changes as double values keyed by long ids; Set stores the dictionary and
 * returns this for chaining.
 */
namespace ElroRia.Moonshots.Shared {
    using System.Collections.Generic;


    public sealed class StatCheatEvent : GameEvent {
        public Dictionary<long, double> Stats { get; private set; }

        public StatCheatEvent Set(Dictionary<long, double> changeValues) {
            Stats = changeValues;
            return this;
        }
    }
}
