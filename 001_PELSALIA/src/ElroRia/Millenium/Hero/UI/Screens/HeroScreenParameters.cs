/*
 * Holds tab parameters for the hero screen, with no extra fields.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Screens
{
	public class HeroScreenParameters : ScreenWithTabsParameters
	{
	}
}
