/*
 * Event carrying the id of the selected hero characteristic; Set stores it and returns this
 * instance.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroSkillSelectedEvent : GameEvent
	{
		public int SelectedHeroCharacteristicId { get; private set; }

		public HeroSkillSelectedEvent Set(int selectedHeroCharacteristicId)
		{
			SelectedHeroCharacteristicId = selectedHeroCharacteristicId;
			return this;
		}
	}
}
