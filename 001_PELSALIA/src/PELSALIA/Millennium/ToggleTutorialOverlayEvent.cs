/*
 * Event with two flags, overlay on or off and overlay-only. Set fills both, with overlayOnly
 * defaulting to false.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ToggleTutorialOverlayEvent : GameEvent
    {
        public bool ToggleOn;
        public bool OverlayOnly;

        public ToggleTutorialOverlayEvent Set(bool toggle, bool overlayOnly = false)
        {
            ToggleOn = toggle;
            OverlayOnly = overlayOnly;
            return this;
        }
    }
}
