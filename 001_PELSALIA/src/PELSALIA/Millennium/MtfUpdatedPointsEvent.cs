/*
 * Event reporting regional and alliance points before and after a change, plus whether the
 * inventory was updated. The constructor sets every value, and the properties are read-only
 * outside the class.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MtfUpdatedPointsEvent : GameEvent
    {
        /// <summary>
        /// The arguments list both previous values before both current ones, and the inventory flag
        /// comes last.
        /// </summary>
        public MtfUpdatedPointsEvent(long previousRegionalPoints, long previousAlliancesPoints, long currentRegionalPoints, long currentAlliancesPoints, bool inventoryUpdated)
        {
            PreviousRegionalPoints = previousRegionalPoints;
            PreviousAlliancesPoints = previousAlliancesPoints;
            CurrentRegionalPoints = currentRegionalPoints;
            CurrentAlliancesPoints = currentAlliancesPoints;
            InventoryUpdated = inventoryUpdated;
        }

        public bool InventoryUpdated { get; private set; }

        public long PreviousRegionalPoints { get; private set; }

        public long CurrentRegionalPoints { get; private set; }

        public long PreviousAlliancesPoints { get; private set; }

        public long CurrentAlliancesPoints { get; private set; }
    }
}
