namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// This event, when raise tells the TabControl to give the focus to the next
    /// Tab of the same level.
    /// </summary>
    public class NextTab : GameEvent
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NextTab"/> class.
        /// </summary>
        public NextTab() { }
    }
}
