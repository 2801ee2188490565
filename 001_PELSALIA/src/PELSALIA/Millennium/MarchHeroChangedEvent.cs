/*
 * A game event carrying one hero id, assigned through the chainable Set, which returns the same
 * instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchHeroChangedEvent : GameEvent {
        public MarchHeroChangedEvent() { }

        public long HeroId {
            get; private set;
        }

        public MarchHeroChangedEvent Set(long heroId) {
            HeroId = heroId;
            return this;
        }
    }
}
