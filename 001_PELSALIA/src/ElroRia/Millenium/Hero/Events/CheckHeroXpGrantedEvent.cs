/*
 * Event carrying an amount of hero XP granted, as a double, assigned through chainable Set.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events
{
	public class CheckHeroXpGrantedEvent : GameEvent
	{
		public double XpGranted { get; private set; }

		public CheckHeroXpGrantedEvent Set(double xpGranted)
		{
			XpGranted = xpGranted;
			return this;
		}
	}
}
