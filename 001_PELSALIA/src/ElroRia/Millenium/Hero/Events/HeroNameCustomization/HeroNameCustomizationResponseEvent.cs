/*
 * Event reporting a hero rename result through its public Error field.
 */
using Com.Elroria.Millennium.Protobuf;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events.HeroNameCustomization
{
	public class HeroNameCustomizationResponseEvent : GameEvent
	{
		public ErrorMessage Error;
	}
}
