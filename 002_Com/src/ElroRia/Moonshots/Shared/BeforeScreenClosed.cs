namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent by ScreenManager just before a screen is disposed, whether active or inactive.
    /// </summary>
    public class BeforeScreenClosed : GameEvent
    {
        // properties
        /// <summary>
        /// Gets the screen.
        /// </summary>
        /// <value>
        /// The screen.
        /// </value>
        public IScreenWidget Screen { get; private set; }

        // methods
        /// <summary>
        /// Sets the specified screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        public BeforeScreenClosed Set(IScreenWidget screen)
        {
            // Returns this for chaining.
            Screen = screen;

            return this;
        }
    }
}
