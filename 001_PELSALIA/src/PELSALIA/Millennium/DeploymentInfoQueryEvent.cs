/*
 * A game event carrying one base id, assigned through the chainable Set method, which returns the
 * same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class DeploymentInfoQueryEvent : GameEvent {
        public DeploymentInfoQueryEvent() { }

        public long BaseId {
            get; private set;
        }

        public DeploymentInfoQueryEvent Set(long baseId) {
            BaseId = baseId;
            return this;
        }
    }
}
