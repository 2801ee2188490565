namespace Elroria.Core.Tracking
{
    /// <summary>
    /// The game's id in tracking and monitoring (support reports carry the same "31").
    /// </summary>
    public enum GameId
    {
        MILLENNIUM = 31
    }
}
