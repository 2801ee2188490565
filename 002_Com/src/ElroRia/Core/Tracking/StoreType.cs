namespace Elroria.Core.Tracking
{
    /// <summary>
    /// The store the game was installed from, as tracking and monitoring report it.
    /// </summary>
    public enum StoreType
    {
        STEAM
    }
}
