/*
 * Builds the material crate screen's list, with one titled section per configured
 * family-to-subcategory link. Each section holds only the crates of that subcategory that the
 * inventory holds, and shows an empty-list label when none are held. After the list is built, a
 * selected category given as either a family id or a subcategory id is rewritten to the
 * subcategory id, the form used for the list ids. Using a crate sends a material-crate request
 * event.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium.Crafting.Events;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using PELSALIA.Millennium.UI.Widgets.Shared;
using Systems = ElroRia.Moonshots.Shared.Systems;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public sealed class CraftingMaterialCratesScreen : CraftingCratesScreen
    {
        /// <summary>
        /// Serialized link that maps a material family to a crate subcategory; lookups below match
        /// on either id.
        /// </summary>
        [Serializable]
        public class CrateSubCategoryToMaterialFamilyId
        {
            public WodIdAsset FamilyId;
            public WodIdAsset CratesSubcategory;
        }

        [SerializeField] private List<CrateSubCategoryToMaterialFamilyId> _familySubcategoryLinks;

        /// <summary>
        /// Both lists are cleared and refilled in link order, with paramsIds holding each section's
        /// subcategory id at the same index as its entry.
        /// </summary>
        protected override void ApplyListParameters(ref List<object> paramsList, ref List<int> paramsIds)
        {
            paramsList.Clear();
            paramsIds.Clear();

            for (int i = 0; i < _familySubcategoryLinks.Count; i++)
            {
                var crateSubCategory = _familySubcategoryLinks[i].CratesSubcategory.Id;
                var consumables
                    = ConsumablesSystem.GetConsumablesOfTypeAndSubcategory(ConsumableType.MaterialCrate,
                                                                           crateSubCategory);
                var section = new ItemsWithSectionTitleListEntryParameters
                {
                    SectionTitleId = ConsumablesSystem.GetCategoryName(crateSubCategory),
                    ItemsList = new List<object>(),
                    EntryPrefab = CategoryList.Parameters.GridEntryPrefab
                };

                // Copied into a new list, so sorting does not reorder the collection returned by
                // ConsumablesSystem.
                var sortConsumablesTiers = new List<ConsumableWod>(consumables);
                sortConsumablesTiers.Sort(CompareConsumablesTiers);

                // After the ascending sort, index 0 holds the lowest tier, and it is moved to the
                // end. The reverse loop then adds it first and the rest from highest tier down:
                // tiers 1, 2, 3 become [2, 3, 1] and are added as 1, 3, 2.
                var biggestTier = sortConsumablesTiers[0];
                sortConsumablesTiers.RemoveAt(0);
                sortConsumablesTiers.Add(biggestTier);

                for (int consumableIndex = sortConsumablesTiers.Count - 1; consumableIndex >= 0; consumableIndex--)
                {
                    var consumableAmount = InventorySystem.GetConsumableCountById(sortConsumablesTiers[consumableIndex].Id);

                    // Crates with a count of zero get no entry.
                    if (consumableAmount > 0)
                    {
                        section.ItemsList.Add(GetConsumableParameters(
                                                  sortConsumablesTiers[consumableIndex].Id,
                                                  consumableAmount));
                    }
                }

                if (section.ItemsList.Count == 0)
                {
                    // The group whose id equals the subcategory supplies the name placed in the
                    // empty-section label.
                    string crateGroup
                        = Array.Find(ConsumablesSystem.ConsumablesMetadata.ConsumableGroups,
                                     temp => temp.Id == crateSubCategory).Name;
                    section.EmptySlotLabel = Systems.Get<IAffixesHolder>().Affixes.CraftingCratesEmptyList.Format(crateGroup);
                }

                paramsList.Add(section);
                paramsIds.Add(crateSubCategory);
            }

            if (Model.SelectedCategoryId != -1)
            {
                // The selection may hold a family id or a subcategory id; either matches, and it
                // is replaced by the subcategory id so it lines up with paramsIds.
                var link
                    = _familySubcategoryLinks.Find(temp =>
                                                       temp.FamilyId.Id == Model.SelectedCategoryId ||
                                                       temp.CratesSubcategory.Id == Model.SelectedCategoryId);
                if (link != null && link.CratesSubcategory)
                {
                    Model.SelectedCategoryId = link.CratesSubcategory.Id;
                }
            }
        }

        private static int CompareConsumablesTiers(ConsumableWod item0, ConsumableWod item1)
        {
            // Ascending by tier, which ApplyListParameters depends on to find the lowest tier at
            // index 0.
            return item0.Tier.CompareTo(item1.Tier);
        }

        protected override void SendUseConsumableToServer(int consumableId, int amount)
        {
            // The crate id and amount are sent as a crafting material-crate request event.
            EventsManager.SendEvent(new CraftingUseMaterialCrateRequestEvent().Set(consumableId, amount));
        }
    }
}
