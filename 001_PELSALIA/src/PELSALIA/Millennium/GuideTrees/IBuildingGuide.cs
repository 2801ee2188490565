namespace PELSALIA.Millennium.GuideTrees
{
    /// <summary>
    /// interface for a guide data set
    /// </summary>
    public interface IBuildingGuide
    {
        /// <summary>
        /// Wod ids that pick the building, its slot and its level.
        /// </summary>
        int BuildingCharacteristicWodId { get; set; }
        int SlotWodId { get; set; }
        int BuildingLevelWodId { get; set; }
    }
}
