/*
 * Marks a tab of the hero screen that works from hero screen parameters and adds nothing of its
 * own.
 */
using ElroRia.Millenium.Hero.UI.Screens;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Tabs
{
	public class HeroEquipmentTab : TabWidget<HeroScreenParameters>
	{
	}
}
