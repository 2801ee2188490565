using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id and an item id with public setters. Set fills both and returns the same
	/// instance for chaining.
	/// </summary>
	public class RemoveItemFromAllianceWishListEvent : GameEvent
	{
		public long AllianceId { get; set; }
		public int ItemWodId { get; set; }

		public RemoveItemFromAllianceWishListEvent Set(long allianceId, int itemWodId)
		{
			AllianceId = allianceId;
			ItemWodId = itemWodId;

			return this;
		}
	}
}
