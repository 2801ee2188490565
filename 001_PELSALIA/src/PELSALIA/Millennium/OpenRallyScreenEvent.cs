/*
 * A game event carrying the parameters for opening the rally screen; MarchTask's view action
 * builds them from a march and sends it.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class OpenRallyScreenEvent : GameEvent {
        public OpenRallyScreenEvent() { }

        public RallyScreenParameters RallyScreenParameters {
            get; private set;
        }

        public OpenRallyScreenEvent Set(RallyScreenParameters rallyScreenParameters) {
            this.RallyScreenParameters = rallyScreenParameters;
            return this;
        }
    }
}
