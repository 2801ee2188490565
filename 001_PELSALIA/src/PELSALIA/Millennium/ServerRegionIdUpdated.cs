/*
 * Game event carrying a region id that only the constructor sets.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
	class ServerRegionIdUpdated : GameEvent {
		public int RegionId { get; private set; }

		public ServerRegionIdUpdated(int regionId) {
			RegionId = regionId;
		}
	}
}
