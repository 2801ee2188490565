using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Closes several screens by id, in list order.
    /// </summary>
    public class CloseScreens : WidgetEvent
    {
        // properties
        /// <summary>
        /// Gets the screen ids.
        /// </summary>
        /// <value>
        /// The screen ids.
        /// </value>
        public List<string> ScreenIds { get; private set; }

        // methods
        /// <summary>
        /// Sets the specified screen ids.
        /// </summary>
        /// <param name="screenIds">The screen ids.</param>
        public CloseScreens Set(List<string> screenIds)
        {
            // The list is stored by reference, not copied; ScreenManager assumes it is not null.
            ScreenIds = screenIds;

            return this;
        }
    }
}
