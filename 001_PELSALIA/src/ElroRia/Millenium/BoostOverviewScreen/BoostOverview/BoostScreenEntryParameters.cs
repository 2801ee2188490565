/*
 * Holds the data for one boost row: its consumable type, the buff or shield ids it tracks, and the
 * consumables offered when the row is clicked.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.BoostOverviewScreen.BoostOverview
{
	public class BoostScreenEntryParameters : WidgetParameters
	{
		public ConsumableType EntryType;
		public List<int> TargetContentWodIds;
		public List<int> RelatedConsumableIds;
	}
}
