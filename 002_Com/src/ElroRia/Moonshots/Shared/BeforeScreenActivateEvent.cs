namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Sent by ScreenManager after the new screen becomes active but before Activate is called on
    /// it.
    /// </summary>
    public class BeforeScreenActivateEvent : GameEvent
    {
        // properties
        /// <summary>
        /// Gets the screen.
        /// </summary>
        /// <value>
        /// The screen.
        /// </value>
        public Widget Screen { get; private set; }

        // methods
        /// <summary>
        /// Sets the specified screen.
        /// </summary>
        /// <param name="screen">The screen.</param>
        public BeforeScreenActivateEvent Set(Widget screen)
        {
            // Returns this for chaining.
            Screen = screen;

            return this;
        }
    }
}
