/*
 * Event carrying whether the scan button should be enabled; Set stores the flag and returns the
 * instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium
{
    public class EnableOrDisableScanButtonEvent : GameEvent
    {
        public bool ShouldEnable { get; private set; }
        public EnableOrDisableScanButtonEvent Set(bool shouldEnableButton)
        {
            ShouldEnable = shouldEnableButton;
            return this;
        }
    }
}
