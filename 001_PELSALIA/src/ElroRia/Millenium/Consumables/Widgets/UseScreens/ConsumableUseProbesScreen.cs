/*
 * Lists prospecting consumables for use and spawns a probes bar with the current probe counts
 * alongside the base screen. The input maximum is 1 for single-use items; otherwise it is the
 * inventory count or the buyable limit, depending on where the selected entry comes from. Using an
 * entry either consumes it from inventory or buys and uses it.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
    public class ConsumableUseProbesScreen : ConsumableUseScreen<ScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ConsumableUseProbesBar))]
        protected SlotContent ProbesBar;

        protected override IPromise InitializeData()
        {
            // The base setup and the bar spawn run in parallel; the bar gets null parameters
            // because it reads the counts itself.
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(ProbesBar, null)
            );
        }

        protected override List<int> GetConsumables(ConsumablesSystem.ConsumableSource canBeBought)
        {
            // The canBeBought argument is ignored, so every source gets the same prospecting list.
            return Systems.Get<ConsumablesSystem>().GetProspectingConsumables();
        }

        protected override void UpdateMaximumUse()
        {
            if (_selectedConsumableEntry != null)
            {
                var consumableId = _selectedConsumableEntry.Model.ConsumableId;
                int maximumUse;

                // The single-use check comes first, so for such items the entry's source does not
                // affect the cap.
                if (Systems.Get<ConsumablesSystem>().IsSingleUse(consumableId))
                {
                    maximumUse = 1;
                }
                else
                {
                    var inventorySystem = Systems.Get<InventorySystem>();

                    maximumUse = _selectedConsumableEntryIsFromInventory
                        ? inventorySystem.GetConsumableCountById(consumableId)
                        : Systems.Get<ConsumablesSystem>().GetMaximumBuyableSliderValue(consumableId);
                }

                UseInput.As<ConsumableUseInput>().SetMaximum(maximumUse);
            }
        }

        protected override void UseConsumable(int consumableId, int amount, bool isFromInventory)
        {
            if (isFromInventory)
            {
                Systems.Get<ConsumablesSystem>().UseConsumableFromInventory(consumableId, amount);
            }
            else
            {
                Systems.Get<ConsumablesSystem>().BuyAndUseConsumable(consumableId, amount, true);
            }
        }
    }
}
