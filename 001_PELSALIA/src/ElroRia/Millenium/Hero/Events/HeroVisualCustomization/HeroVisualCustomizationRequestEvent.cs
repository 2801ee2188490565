/*
 * Event requesting a hero visual change, carrying the visual id, the consumable id to spend and a
 * purchase-and-use flag, all set by chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events.HeroVisualCustomization
{
	public class HeroVisualCustomizationRequestEvent : GameEvent
	{
		public int VisualWodId;
		public int ConsumableWodId;
		public bool PurchaseAndUse;

		public HeroVisualCustomizationRequestEvent Set(int visualWodId, int consumableWodId, bool purchaseAndUse)
		{
			VisualWodId = visualWodId;
			ConsumableWodId = consumableWodId;
			PurchaseAndUse = purchaseAndUse;
			return this;
		}
	}
}
