/*
 * Builds the sub-category list for the store screen from the store's stock alone, with one entry
 * per sub-category of the tab's category. Each entry is marked as a store screen so it offers
 * buying. The tab also watches alliance member updates and rebuilds the list when the right to
 * purchase from the catalog changes, because each item's action depends on that right.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
    using System.Collections.Generic;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.Alliance;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Shared;

    public sealed class ConsumablesStoreSubCategoriesTab : ConsumablesSubCategoriesTab
    {
        /// <summary>
        /// Last seen catalog purchase right. It starts false, so the first update that reports the
        /// right as granted triggers a rebuild.
        /// </summary>
        private bool _canCurrentlyPurchase;

        protected override void AddListeners()
        {
            base.AddListeners();

            this.Listeners()
                .Add<AllianceMemberUpdatedEvent>(OnAllianceMemberUpdatedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();

            this.Listeners()
                .RemoveAll();
        }

        protected override List<ConsumablesSubcategoryEntryParameters> GetItemsList(int consumableStoreId)
        {
            var subcategories = new List<ConsumablesSubcategoryEntryParameters>();
            var consumablePerSubcategory = Systems.Get<ConsumablesSystem>()
                .GetStoreConsumablesPerCategory(Model.CategoryId, consumableStoreId);

            foreach (var subcategory in consumablePerSubcategory.Keys)
            {
                var data = new List<int>();

                var subcategoryData = consumablePerSubcategory[subcategory];
                for (var i = 0; i < subcategoryData.Count; i++)
                {
                    var wod = subcategoryData[i];
                    data.Add(wod.Id);
                }

                // Ids within a sub-category are sorted in ascending order; for example, stock 9
                // and 4 gives [4, 9].
                data.Sort();

                subcategories.Add(new ConsumablesSubcategoryEntryParameters().Set(
                    Model.CategoryId,
                    subcategory,
                    data,
                    true,
                    consumableStoreId));
            }

            subcategories.Sort();
            return subcategories;
        }

        private void OnAllianceMemberUpdatedEvent(AllianceMemberUpdatedEvent eventData)
        {
            // Compared with the cached right so that member updates which leave it unchanged do
            // not rebuild the list.
            if (_canCurrentlyPurchase != Systems.Get<AllianceSystem>().AllianceRightsRankHandler
                .CanPurchaseFromCatalog())
            {
                SubcategoryList.Parameters.EntriesParameters = GetItemsList(Model.ConsumableStoreId)
                    .ConvertAll(item => (object)item);
                SubcategoryList.As<EntryList>().UpdateData(SubcategoryList.Parameters);

                // Stored only after the rebuild, by reading the right again from the alliance
                // system.
                _canCurrentlyPurchase = Systems.Get<AllianceSystem>().AllianceRightsRankHandler
                    .CanPurchaseFromCatalog();
            }
        }

        protected override IPromise OnDataChanged()
        {
            // Re-runs the scroll layout setup before the base handling. The base Activate calls
            // OnDataChanged each time the tab is activated.
            GetComponentInChildren<ScrollRectMoonshots>().OnLayoutInitialize();
            return base.OnDataChanged();
        }
    }
}
