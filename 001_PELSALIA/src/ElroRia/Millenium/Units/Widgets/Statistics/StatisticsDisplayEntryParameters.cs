/*
 * Pairs a label text with a widget and the parameters that widget is shown with.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Widgets.Statistics
{
	public class StatisticsDisplayEntryParameters : WidgetParameters
	{
		public string LabelText;
		public Widget StatDisplayWidget;
		public WidgetParameters StatDisplayParameters;
	}
}
