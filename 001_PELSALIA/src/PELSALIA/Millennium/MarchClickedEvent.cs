/*
 * A game event carrying a single id, assigned through the chainable Set, which returns the same
 * instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchClickedEvent : GameEvent {
        public MarchClickedEvent() { }

        public long Id {
            get; private set;
        }

        public MarchClickedEvent Set(long id) {
            Id = id;
            return this;
        }
    }
}
