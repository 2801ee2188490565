/*
 * Holds an alliance id and an item id; Set fills both and returns the same instance so calls can
 * chain.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class AddItemToAllianceWishListEvent : GameEvent
	{
		public long AllianceId { get; set; }
		public int ItemWodId { get; set; }

		public AddItemToAllianceWishListEvent Set(long allianceId, int itemWodId)
		{
			AllianceId = allianceId;
			ItemWodId = itemWodId;

			return this;
		}
	}
}
