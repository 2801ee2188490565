/*
 * Carries the result of a revealed-vein query: the id of one world map object, together with its
 * private and its public vein messages.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Network.Events
{
	public class ServerRevealedVeinQueryEvent : GameEvent
	{
		public long WorldMapObjectId { get; private set; }
		public RevealedVeinPrivateMessage PrivateData { get; private set; }
		public RevealedVeinPublicMessage PublicData { get; private set; }

		/// <summary>
		/// Stores all three values as given and returns this, so the event can be filled right
		/// where it is created.
		/// </summary>
		public ServerRevealedVeinQueryEvent Set(RevealedVeinPrivateMessage privateData,
			RevealedVeinPublicMessage publicData, long worldMapObjectId)
		{
			WorldMapObjectId = worldMapObjectId;
			PrivateData = privateData;
			PublicData = publicData;

			return this;
		}
	}
}
