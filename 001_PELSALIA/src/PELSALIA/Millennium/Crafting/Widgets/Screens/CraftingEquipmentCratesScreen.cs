/*
 * Fills the crates screen with one untitled grid section that holds every equipment-crate
 * consumable whose inventory count is above zero, and turns a use action into a server request
 * event. Each item's parameters and its consumable id are added together, so position i in
 * ItemsList matches position i in ItemsListIds.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.UI.Widgets.Shared;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public sealed class CraftingEquipmentCratesScreen : CraftingCratesScreen
    {
        protected override void ApplyListParameters(ref List<object> paramsList, ref List<int> paramsIds)
        {
            paramsList.Clear();
            paramsIds.Clear();
            var listEntryParameters = new ItemsWithSectionTitleListEntryParameters
            {
                SectionTitleId = null,
                ItemsList = new List<object>(),
                EntryPrefab = CategoryList.Parameters.GridEntryPrefab,
            };
            var consWodList = ConsumablesSystem.GetConsumableListOfType(ConsumableType.EquipmentCrate);

            for (int i = 0; i < consWodList.Count; i++)
            {
                int consumableId = consWodList[i].Id;
                int amount = InventorySystem.GetConsumableCountById(consumableId, 0);

                // Crates with a count of zero are skipped, so an empty inventory still produces
                // the one section, just with no items in it.
                if (amount > 0)
                {
                    listEntryParameters.ItemsList.Add(GetConsumableParameters(consumableId, amount));
                    listEntryParameters.ItemsListIds.Add(consumableId);
                }
            }

            paramsList.Add(listEntryParameters);
            // The single section entry gets id -1, which pairs with it by position in paramsList.
            paramsIds.Add(-1);
        }

        protected override void SendUseConsumableToServer(int consumableId, int amount)
        {
            EventsManager.SendEvent(new Events.CraftingUseEquipmentCrateRequestEvent().Set(consumableId, amount));
        }
    }
}
