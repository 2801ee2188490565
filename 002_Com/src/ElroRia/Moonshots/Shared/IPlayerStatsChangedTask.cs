namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Marks a task whose completion changes the player's stats, so they are asked for again.
    /// </summary>
    public interface IPlayerStatsChangedTask
    {
    }
}
