namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// This event, when raise tells the Screen to Open a Tab Prefab.
    /// </summary>
    public class OpenTab : GameEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenTab"/> class.
        /// </summary>
        public OpenTab() { }

        /// <summary>
        /// The tab parameters
        /// </summary>
        public object Parameters { get; private set; }

        /// <summary>
        /// The tab prefab
        /// </summary>
        public Widget TabPrefab { get; private set; }

        /// <summary>
        /// Openings the tab.
        /// </summary>
        /// <param name="tabPrefab">The Tabs prefab. (If set to null, the default tab widget will be created instead.)</param>
        /// <param name="parameters">The tab parameters.</param>
        public OpenTab Set(Widget tabPrefab, object parameters = null)
        {
            // A null prefab selects the default tab widget.
            TabPrefab = tabPrefab;
            Parameters = parameters;

            return this;
        }
    }
}
