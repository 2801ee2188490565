/*
 * Model for the experience bar. MaxLevel switches the bar to a full, single-value display.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hero.UI.Widgets
{
	public class ExperienceProgressBarParameters: IWidgetModel
	{
		public double CurrentExp;
		public double TotalExpForNextLevel;
		public double NormalizedToNextLevel;

		public bool MaxLevel;
	}
}
