/*
 * Builds a titled grid with one entry per alliance symbol id from AllianceSystem. Each entry gets
 * this list's two colors and, when the model has an OnSelected callback, becomes clickable and
 * routes picks back through that callback. While the entries are built, the index of the model's
 * preselected symbol is recorded, and the grid starts with that entry selected. After
 * initialization the list and its title hide themselves when there are no symbols.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Scripts.Alliance.Widgets.ChooseAllianceSymbol;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets {
    public class AllianceSymbolCategoryList : Widget<AllianceSymbolCategoryListParameters> {
        [SerializeField, SlotConstrain(typeof(SectionTitle))]
        protected SlotContent CategoryTitle;

        [SerializeField, SlotConstrain(typeof(EntryGrid))]
        protected EntryGridSlotContent CategoryEntryList;

        public ColorReference NormalColor;
        public ColorReference SelectedColor;

        /// <summary>
        /// Grid position of the preselected symbol. It stays 0 when no id matches.
        /// </summary>
        private int _selectedIndex = 0;

        protected override IPromise InitializeData() {
            CategoryEntryList.Parameters.EntriesParameters = GetAllienceSymbolsEntriesParameters();
            // This has to run after the previous line, because building the entries is what sets
            // _selectedIndex.
            CategoryEntryList.Parameters.SelectedIndex = _selectedIndex;

            // Spawns the title first and the grid second, one after the other.
            return Promise.Sequence(
                () => SpawnContentInLayout(
                    CategoryTitle,
                    new SectionTitleParameters(Model.CategoryTitle.Text(), string.Empty)
                ),
                () => SpawnContentInLayout(CategoryEntryList, CategoryEntryList.Parameters)
            );
        }

        public override void OnInitialized() {
            base.OnInitialized();
            // An empty symbol list hides both this widget and its title.
            Visible = CategoryEntryList.Parameters.EntriesParameters.Count > 0;
            CategoryTitle.As<SectionTitle>().Visible = CategoryEntryList.Parameters.EntriesParameters.Count > 0;
        }
        private List<object> GetAllienceSymbolsEntriesParameters() {
            var entryParameters = new List<object>();
            var symbolIds = Systems.Get<AllianceSystem>().GetAllianceDurableIds();
            int i = 0;
            foreach (var id in symbolIds) {
                var param = new global::AllianceSymbolEntryParameters { SymbolId = id, NormalColor = NormalColor, SelectedColor = SelectedColor };
                // Without a model callback the entries stay display-only and are not clickable.
                if  (Model.OnSelected != null) {
                    param.Selectable = true;
                    param.OnSelected = OnSelected;
                }
                entryParameters.Add(param);
                // Example: ids [4, 7, 9] with PreselectedSymbolId 7 give _selectedIndex 1. If an
                // id appears twice, the last match wins.
                if (Model.PreselectedSymbolId == id) {
                    _selectedIndex = i;
                }
                i++;
            }
            return entryParameters;
        }

        /// <summary>
        /// Forwards the chosen symbol id to the model's callback, if one is set.
        /// </summary>
        private void OnSelected(int id) {
            if (Model.OnSelected != null) {
                Model.OnSelected(id);
            }
        }
    }
}
