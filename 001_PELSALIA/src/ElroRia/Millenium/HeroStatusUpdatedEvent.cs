/*
 * Event carrying a new HeroStatus in a public field, set by chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium
{
	public class HeroStatusUpdatedEvent : GameEvent
	{
		public HeroStatus HeroStatus;

		public HeroStatusUpdatedEvent Set(HeroStatus heroStatus)
		{
			HeroStatus = heroStatus;
			return this;
		}
	}
}
