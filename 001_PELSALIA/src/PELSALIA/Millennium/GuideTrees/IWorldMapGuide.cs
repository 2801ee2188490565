namespace PELSALIA.Millennium.GuideTrees
{
    /// <summary>
    /// interface used for a worldmapguide data set
    /// </summary>
    public interface IWorldMapGuide
    {
        /// <summary>
        /// Id of the world map object currently selected.
        /// </summary>
        long SelectedWorldMapObjectId { get; set; }
    }
}
