/*
 * Event carrying the error message from a hero customization; Set stores it and returns this
 * instance for chaining.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace Assets.ElroRia.Millenium.Scripts.Hero.Events
{
	public class HeroCustomizeCompletedEvent : GameEvent
	{
		public ErrorMessage HeroCustomizeError { get; private set; }

		public HeroCustomizeCompletedEvent Set(ErrorMessage heroCustomizeError)
		{
			HeroCustomizeError = heroCustomizeError;
			return this;
		}
	}
}
