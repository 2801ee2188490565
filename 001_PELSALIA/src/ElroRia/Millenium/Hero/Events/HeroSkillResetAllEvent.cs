/*
 * Event requesting a reset of all hero skills, with a consumable id and a purchase-and-use flag
 * set by chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroSkillResetAllEvent : GameEvent
	{
		public int ConsumableId;
		public bool PurchaseAndUse;

		public HeroSkillResetAllEvent Set(int consumable, bool purchaseAndUse)
		{
			ConsumableId = consumable;
			PurchaseAndUse = purchaseAndUse;
			return this;
		}
	}
}
