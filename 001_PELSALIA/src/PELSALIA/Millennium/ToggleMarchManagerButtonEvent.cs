/*
 * A game event carrying an open or closed flag, assigned through the chainable Set, which returns
 * the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class ToggleMarchManagerButtonEvent : GameEvent {
        public ToggleMarchManagerButtonEvent() { }

        public bool IsOpen {
            get; private set;
        }
        public ToggleMarchManagerButtonEvent Set(bool isOpen) {
            IsOpen = isOpen;
            return this;
        }
    }
}
