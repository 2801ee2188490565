using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// Holds an alliance id, a new symbol id, a consumable id and a purchase-and-use flag, all
	/// behind private setters. Set fills all four and returns the same instance.
	/// </summary>
	public class ChangeAllianceSymbolEvent : GameEvent
	{
		public long AllianceId { get; private set; }
		public int NewSymbolWodId { get; private set; }
		public int ConsumableWodId { get; private set; }
		public bool PurchaseAndUse { get; private set; }

		public ChangeAllianceSymbolEvent Set(long allianceId, int newSymbolWodId, int consumableWodId, bool purchaseAndUse)
		{
			AllianceId = allianceId;
			NewSymbolWodId = newSymbolWodId;
			ConsumableWodId = consumableWodId;
			PurchaseAndUse = purchaseAndUse;
			return this;
		}
	}
}
