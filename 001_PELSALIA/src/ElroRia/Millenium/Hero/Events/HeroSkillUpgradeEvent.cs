/*
 * Event naming the characteristic to upgrade by its id, assigned through chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroSkillUpgradeEvent : GameEvent
	{
		public int CharacteristicWodId { get; private set; }

		public HeroSkillUpgradeEvent Set(int characteristicWodId)
		{
			CharacteristicWodId = characteristicWodId;
			return this;
		}
	}
}
