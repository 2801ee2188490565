using System.Collections.Generic;
using ElroRia.Millenium.Consumables.Widgets.UseScreens;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.BoostOverviewScreen.ConsumableUseBoost
{
	/// <summary>
	/// The boost use screen: the consumables that give the chosen boost, held ones to use and the
	/// store's ones to buy and use.
	/// </summary>
	public class ConsumableUseBoostScreen : ConsumableUseScreen<ConsumableUseBoostScreenParameters>
	{
		protected override List<int> GetConsumables(ConsumablesSystem.ConsumableSource canBeBought)
		{
			List<int> ofSource = Systems.Get<ConsumablesSystem>().GetConsumablesByType(Model.BoostScreenType, canBeBought);
			return Model.Consumables.FindAll(ofSource.Contains);
		}

		protected override void UseConsumable(int consumableId, int amount, bool isFromInventory)
		{
			if (isFromInventory)
				Systems.Get<ConsumablesSystem>().UseConsumableFromInventory(consumableId, amount);
			else
				Systems.Get<ConsumablesSystem>().BuyAndUseConsumable(consumableId, amount, true);
		}
	}
}
