/*
 * A game event carrying a single March message, assigned through the chainable Set, which returns
 * the same instance.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ServerAllianceRallyWarningUpdateEvent : GameEvent {
        public ServerAllianceRallyWarningUpdateEvent() { }

        public March March {
            get; private set;
        }

        public ServerAllianceRallyWarningUpdateEvent Set(March march) {
            March = march;
            return this;
        }
    }
}
