/*
 * A game event carrying one march id, assigned through Set, which returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class LaunchSettingUpMarchEvent : GameEvent {
        public long MarchId;
        
        public LaunchSettingUpMarchEvent() { }

        public LaunchSettingUpMarchEvent Set(long marchId) {
            MarchId = marchId;
            return this;
        }
    }
}
