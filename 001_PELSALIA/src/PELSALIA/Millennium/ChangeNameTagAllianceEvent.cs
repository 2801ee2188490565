/*
 * Holds an alliance id, a name, a tag, a consumable id and a purchase flag behind private setters.
 * Set is the only outside way to fill them.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	public class ChangeNameTagAllianceEvent : GameEvent
	{
		public long AllianceId { get; private set; }
		public string Name { get; private set; }
		public string Tag { get; private set; }
		public int ConsumableWodId { get; private set; }
		public bool PurchaseAndUse { get; private set; }

		/// <summary>
		/// Tag comes before name here, and both default to empty strings while purchaseAndUse
		/// defaults to false, so a call with only two arguments sets empty text.
		/// </summary>
		public ChangeNameTagAllianceEvent Set(long allianceId, int consumableWodId, string allianceTag = "", string allianceName = "", bool purchaseAndUse = false)
		{
			AllianceId = allianceId;
			Tag = allianceTag;
			Name = allianceName;
			ConsumableWodId = consumableWodId;
			PurchaseAndUse = purchaseAndUse;
			return this;
		}
	}
}
