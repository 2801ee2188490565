namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// This event, when raise tells the TabControl to give the focus to the previous Tab of the same level.
    /// </summary>
    public class PreviousTab : GameEvent
    {
    }
}
