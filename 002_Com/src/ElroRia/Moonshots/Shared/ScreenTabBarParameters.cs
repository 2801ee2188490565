using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Holds the tab prefabs, one button for each.
    /// </summary>
    public class ScreenTabBarParameters : WidgetParameters
    {
        public List<ITabWidget> TabPrefabs;

        /// <summary>
        /// Set the specified tab prefabs
        /// </summary>
        /// <param name="tabPrefabs">Tab prefabs.</param>
        public ScreenTabBarParameters Set(List<ITabWidget> tabPrefabs)
        {
            // The list is stored by reference, not copied.
            TabPrefabs = tabPrefabs;
            return this;
        }
    }
}
