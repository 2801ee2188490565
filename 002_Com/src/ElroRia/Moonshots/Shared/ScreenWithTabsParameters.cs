using ElroRia.Moonshots.Shared;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Parameters to create a Screen of Widgets
    /// </summary>
    public class ScreenWithTabsParameters : ScreenParameters
    {
        /// <summary>
        /// Every field starts at its default: no tab id, no parameters, focus 0.
        /// </summary>
        public ScreenWithTabsParameters()
        { }

        // properties

        public string TabToOpenId { get; private set; }
        /// <summary>
        /// Passed along to the tab that opens.
        /// </summary>
        public object TabToOpenParameters { get; private set; }
        /// <summary>
        /// Defaults to 0 until SetFocus is called.
        /// </summary>
        public int TabItemFocusId { get; private set; }

        /// <summary>
        /// Set the specified tabToOpenId and tabToOpenParameters.
        /// </summary>
        /// <param name="tabToOpenId">Tab to open.</param>
        /// <param name="tabToOpenParameters">Tab to open screen parameters.</param>
        public ScreenWithTabsParameters Set(string tabToOpenId = null, object tabToOpenParameters = null)
        {
            // Both arguments default to null, so calling Set with no arguments clears any earlier
            // selection.
            TabToOpenId = tabToOpenId;
            TabToOpenParameters = tabToOpenParameters;

            return this;
        }

        /// <summary>
        /// Returns this so it can be chained after Set.
        /// </summary>
        public ScreenWithTabsParameters SetFocus(int tabItemFocusId)
        {
            TabItemFocusId = tabItemFocusId;

            return this;
        }
    }
}
