/*
 * Event requesting a hero rename with a consumable id and a purchase-and-use flag; the public
 * fields are filled together by chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events.HeroNameCustomization
{
	public class HeroNameCustomizationRequestEvent : GameEvent
	{
		public string Name;
		public int ConsumableId;
		public bool PurchaseAndUse;

		public HeroNameCustomizationRequestEvent Set(string name, int consumable, bool purchaseAndUse)
		{ 
			Name = name;
			ConsumableId = consumable;
			PurchaseAndUse = purchaseAndUse;
			return this;
		}
	}
}
