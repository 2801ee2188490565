/*
 * Parameters for one hero stat row, holding the skill level id it displays.
 */
using ElroRia.Moonshots.Shared; 

namespace ElroRia.Millenium.Hero.UI.Widgets
{
	public class HeroStatEntryParameters : WidgetParameters
	{ 
		public int HeroSkillLevelWodId;
	}
}
