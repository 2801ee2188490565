namespace PELSALIA.Millennium
{
    /// <summary>
    /// Interface for widgets displayed on the HUD and a slot relative to it.
    /// </summary>
    public interface IHudFloatingActionWidget
    {
        /// <summary>
        /// Accesor for a guid that can be used to retrieve the slot informations.
        /// </summary>
        string SlotGuid { get; set; }
    }
}
