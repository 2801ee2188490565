/*
 * Holds the colour of one pip; the parameterless constructor leaves it null.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Widgets.Statistics
{
	public class PowerPipParameters : WidgetParameters
	{
		public ColorReference PipColor;

		public PowerPipParameters(ColorReference pipColor)
		{
			PipColor = pipColor;
		}

		public PowerPipParameters()
		{
			PipColor = null;
		}
	}
}
