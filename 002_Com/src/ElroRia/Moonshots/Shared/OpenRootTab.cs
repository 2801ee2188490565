namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// This event, when raise tells the Screen to Close all tabs to show a new one.
    /// </summary>
    public class OpenRootTab : OpenTab
    {
        /// <summary>
        /// Openings the tab.
        /// </summary>
        /// <param name="tabWidget">The Tabs prefab.</param>
        /// <param name="parameters">The tab parameters.</param>
        new public OpenRootTab Set(Widget tabWidget, object parameters = null)
        {
            // Returns this typed as OpenRootTab for chaining.
            base.Set(tabWidget, parameters);

            return this;
        }
    }
}
