namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Closes the screen with a given id, whether it is active or stacked.
    /// </summary>
    public class CloseScreen : WidgetEvent
    {
        // properties
        /// <summary>
        /// Gets the screen identifier.
        /// </summary>
        /// <value>
        /// The screen identifier.
        /// </value>
        public string ScreenId { get; private set; }

        // methods
        /// <summary>
        /// Sets the specified screen identifier.
        /// </summary>
        /// <param name="screenId">The screen identifier.</param>
        public CloseScreen Set(string screenId)
        {
            // Returns this for chaining.
            ScreenId = screenId;

            return this;
        }
    }
}
