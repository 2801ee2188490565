using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    /// <summary>
    /// Asks the march setup screen to scroll to a normalized position.
    /// </summary>
    public class ScrollMarchSetupScreenToRelativePositionEvent : GameEvent {
        public ScrollMarchSetupScreenToRelativePositionEvent() { }

        public float NormalizedVerticalScrolledPosition {
            get; private set;
        }

        /// <summary>
        /// Note: Normalized means a float between 0 and 1, 0 is bottom, 1 is top.
        /// </summary>
        public ScrollMarchSetupScreenToRelativePositionEvent Set(float verticalNormalizedPosition) {
            NormalizedVerticalScrolledPosition = verticalNormalizedPosition;
            return this;
        }
    }
}
