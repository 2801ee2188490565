namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Carries the id of a screen about to close.
    /// </summary>
    public class BeforeCloseScreenEvent : GameEvent
    {
        // properties
        /// <summary>
        /// Gets the previous screen identifier.
        /// </summary>
        /// <value>
        /// The previous screen identifier.
        /// </value>
        public string ScreenId { get; private set; }

        // methods
        /// <summary>
        /// Sets the specified screen identifier.
        /// </summary>
        /// <param name="screenId">The screen identifier.</param>
        public BeforeCloseScreenEvent Set(string screenId)
        {
            // Returns this so creation and sending can be chained.
            ScreenId = screenId;

            return this;
        }
    }
}
