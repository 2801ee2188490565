/*
 * Event with no data; its type alone identifies a hero query.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.Events
{
	public class HeroQueryEvent : GameEvent { }
}
