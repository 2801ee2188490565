/*
 * Shared base for the inventory and store sub-category tabs. Subclasses supply the entries through
 * GetItemsList, and this class fills the list, title and button parameters and spawns the widgets.
 * Initialization runs the base widget setup alongside an ordered spawn sequence that ends by
 * focusing the model's chosen item. A header is spawned only for stores other than the player's
 * own, and each activation runs OnDataChanged before the base activation.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
    using System.Collections.Generic;
    using PELSALIA.Millennium;
    using ElroRia.Millenium.UI.Widgets.Entries.Customization;
    using ElroRia.Millenium.Consumables.Widgets.AllianceConsumables;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public abstract class ConsumablesSubCategoriesTab : TabWidget<ConsumableSubCategoryParameters>
    {
#pragma warning disable 0649
        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent SubcategoryList;

        [SerializeField, SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent CategoryTitle;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        protected ExpandingButtonSlotContent CategoryTitleButton;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent Background;

        [SerializeField, SlotConstrain(typeof(AllianceConsumablesHeader))]
        protected InformationSlotContent Header;

        [SerializeField]
        protected Widget CategoriesTab;
#pragma warning restore 0649

        /// <summary>
        /// Called with the model's store id. Both tabs return entries sorted by display order, and
        /// that order is the order of the list.
        /// </summary>
        protected abstract List<ConsumablesSubcategoryEntryParameters> GetItemsList(int consumableStoreId);

        protected readonly List<ConsumablesSubcategoryEntryParameters> UsedConsumablesSubcategories =
            new List<ConsumablesSubcategoryEntryParameters>();

        protected override IPromise InitializeData()
        {
            var itemsList = GetItemsList(Model.ConsumableStoreId);
            SubcategoryList.Parameters.EntriesParameters = itemsList.ConvertAll(item => (object)item);
            // The entry ids are each entry's sub-category id.
            SubcategoryList.Parameters.EntriesIds = itemsList.ConvertAll(item => item.ItemId);

            var consumableSystem = Systems.Get<ConsumablesSystem>();
            CategoryTitle.Parameters.Text = consumableSystem.GetCategoryName(Model.CategoryId);
            CategoryTitleButton.Parameters.Action = OnCategoryEntryClick;

            // Promise.All resolves once both the base setup and the whole spawn sequence are done.
            // Each step of the sequence starts after the previous one resolves, so focusing runs
            // only after the list has been spawned.
            return Promise.All
            (
                base.InitializeData(),
                Promise.Sequence
                (
                    () => SpawnHeader(),
                    () => SpawnContentInLayout(CategoryTitle, CategoryTitle.Parameters),
                    () => SpawnContentInLayout(CategoryTitleButton, CategoryTitleButton.Parameters),
                    () => SpawnContentInLayout(SubcategoryList, SubcategoryList.Parameters),
                    () => SpawnContentInLayout(Background, Background.Parameters),
                    () => FocusListItem(SubcategoryList, Model.ItemFocusId)
                )
            );
        }

        private IPromise SpawnHeader()
        {
            // The player's own store gets no header and resolves at once. Any other store id gets
            // an alliance consumables header built from the slot's parameters and that store id.
            if (Model.ConsumableStoreId == Systems.Get<ConsumablesSystem>().PlayerStoreId)
            {
                return Promise.Resolved();
            }
            else
            {
                var parameters = new AllianceConsumablesHeaderParameters().Set(Header.Parameters)
                    .Set(Model.ConsumableStoreId);

                return SpawnContentInLayout(Header, parameters);
            }
        }

        public virtual void OnCategoryEntryClick()
        {
            // The title button wired in InitializeData leads back to the categories tab.
            OpenTab(CategoriesTab);
        }

        public override IPromise Activate()
        {
            return OnDataChanged().Then(base.Activate);
        }
    }
}
