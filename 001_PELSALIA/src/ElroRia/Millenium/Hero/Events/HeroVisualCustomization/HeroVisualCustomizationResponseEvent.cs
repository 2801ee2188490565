/*
 * Event reporting a hero visual change result through its public Error field.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events.HeroVisualCustomization
{
	public class HeroVisualCustomizationResponseEvent : GameEvent
	{
		public ErrorMessage Error;
	}
}
