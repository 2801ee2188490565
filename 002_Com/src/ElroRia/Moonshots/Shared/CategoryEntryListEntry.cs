/*
 * Builds one category block: a localized section title above a nested entry list of the category's
 * items. Model values are copied into the two slots' parameters, and the header and the list are
 * spawned one after the other. Later data changes go straight to the already spawned widgets
 * rather than respawning them.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class CategoryEntryListEntry : Widget<CategoryEntryListEntryParameters>
    {
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent Header;
        [UnityEngine.SerializeField]
        [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent CategoryItemList;

        protected override IPromise InitializeData()
        {
            CategoryItemList.Parameters.EntryPrefab = Model.CategoryItemPrefab;
            CategoryItemList.Parameters.EntriesParameters = Model.Entries;

            // The header text is a localization key formed by appending "_name", so a HeaderText
            // of "weapons" looks up "weapons_name".
            Header.Parameters.Text = Systems.Get<LocalizationSystem>().Text(Model.HeaderText + "_name");

            return Promise.Sequence(() => SpawnContentInLayout(Header, Header.Parameters), () => SpawnContentInLayout(CategoryItemList, CategoryItemList.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Spacing is set here because the list widget only exists once the sequence in
            // InitializeData has spawned it.
            CategoryItemList.As<EntryList>().SetSpacing(10.0f);
        }

        protected override IPromise OnDataChanged()
        {
            CategoryItemList.Parameters.EntryPrefab = Model.CategoryItemPrefab;
            CategoryItemList.Parameters.EntriesParameters = Model.Entries;

            Header.Parameters.Text = Systems.Get<LocalizationSystem>().Text(Model.HeaderText + "_name");
            // Writes the new text to the already spawned SectionTitle as well as to its slot
            // parameters.
            Header.As<SectionTitle>().Text = Header.Parameters.Text;

            CategoryItemList.As<EntryList>().UpdateData(CategoryItemList.Parameters);
            return base.OnDataChanged();
        }
    }
    
    public class CategoryEntryListEntryParameters : WidgetParameters
    {
        public string HeaderText;
        public List<object> Entries;
        public Widget CategoryItemPrefab;
    }
}
