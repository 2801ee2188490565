/*
 * Carries the server instance id and zone id as a pair of integers.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Events
{
	public class ServerTrackingInstanceZoneIdsEvent : GameEvent
	{
		public int ServerInstanceId { get; private set; }
		public int ServerZoneId { get; private set; }

		public ServerTrackingInstanceZoneIdsEvent Set(int instanceId, int zoneId)
		{
			ServerInstanceId = instanceId;
			ServerZoneId = zoneId;

			return this;
		}
	}
}
