using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.BoostOverviewScreen.ConsumableUseBoost
{
	/// <summary>
	/// The boost use screen's choice: the consumables that give the boost, the boosts' content ids
	/// and the kind of consumable they are.
	/// </summary>
	public class ConsumableUseBoostScreenParameters : ScreenParameters
	{
		public List<int> Consumables;
		public List<int> TargetContentWodIds;
		public ConsumableType BoostScreenType;
	}
}
