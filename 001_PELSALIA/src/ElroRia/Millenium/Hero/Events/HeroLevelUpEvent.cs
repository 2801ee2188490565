/*
 * Event carrying the level a hero reached, set by chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroLevelUpEvent : GameEvent
	{
		public int Level { get; private set; }

		public HeroLevelUpEvent Set(int level)
		{
			Level = level;
			return this;
		}
	}
}
