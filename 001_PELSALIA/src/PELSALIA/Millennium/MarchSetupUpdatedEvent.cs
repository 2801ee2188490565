/*
 * A game event carrying a MarchSetupModel reference, assigned through the chainable Set, which
 * returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class MarchSetupUpdatedEvent : GameEvent {
        public MarchSetupUpdatedEvent() {}

        public MarchSetupModel MarchSetupModel { get; private set; }

        public MarchSetupUpdatedEvent Set(MarchSetupModel marchSetupModel) {
            this.MarchSetupModel = marchSetupModel;
            return this;
        }
    }
}
