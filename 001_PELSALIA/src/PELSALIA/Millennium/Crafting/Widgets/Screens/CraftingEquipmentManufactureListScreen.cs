/*
 * Builds the crafting list of equipment blueprints that can be manufactured, filtered either by
 * equipment slot and set or by slot and material, with a tab per slot and a quality selector.
 * InitializeData fills the tab and quality parameters before they are spawned in order, and
 * OnInitialized then selects the starting quality once the widgets exist. Slot tabs and quality
 * entries call back into OnSlotSelected and OnQualitySelected, which rebuild the list through
 * RefreshList and GetParameters. The selected quality is shared state: it is stamped onto every
 * list entry but does not change which blueprints are listed.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Metadata;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Millenium;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Systems = ElroRia.Moonshots.Shared.Systems;

// ReSharper disable once CheckNamespace
namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public sealed class CraftingEquipmentManufactureListScreen : CraftingEquipmentListScreen
    {
        [SlotConstrain(typeof(EntryList))] [SerializeField] private EntryListSlotContent TypeTabBar;
        [SlotConstrain(typeof(SectionTitle))] [SerializeField] private SectionTitleSlotContent QualityBar;
        [SlotConstrain(typeof(EntryList))] [SerializeField] private EntryListSlotContent QualityBarItems;
        [SerializeField] private AssetReference _blueprintDetailsScreen;

        [SerializeField] private LocalizationKey _craftingManufactureSlotBlueprintsLocKey;
        [SerializeField] private LocalizationKey _craftingManufactureByMaterialEmptyListLocKey;
        [SerializeField] private LocalizationKey _craftingManufactureByMaterialTitleLocKey;

        /// <summary>
        /// Quality shown on every entry, kept within the 1 to 6 range that GetQualityParameters
        /// builds.
        /// </summary>
        private int _selectedQuality;

        protected override IPromise InitializeData()
        {
            // Must be set before the calls below, and before base.InitializeData, since they read
            // slots and names from it.
            _craftingSystem = Systems.Get<CraftingSystem>();

            Model.SelectedSlotWodId = _craftingSystem.GetEquipmentSlotList()[0].Id;
            // Starts at the top quality; OnInitialized turns it into list index 5, the last of the
            // six quality entries.
            _selectedQuality = 6;
            QualityBarItems.Parameters.EntriesParameters = GetQualityParameters();

            TypeTabBar.Parameters.EntriesParameters = GetTypeTabBarParameters();
            TypeTabBar.Parameters.SelectedIndex = 0;

            // The order matters: the base screen initializes first, then the tab bar, the quality
            // title and the quality entries spawn one after another using the parameters set
            // above.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(TypeTabBar, TypeTabBar.Parameters),
                () => SpawnContentInLayout(QualityBar, QualityBar.Parameters),
                () => SpawnContentInLayout(QualityBarItems, QualityBarItems.Parameters));
        }

        /// <summary>
        /// Gives one enabled tab per equipment slot in the order the crafting system returns them,
        /// plus a trailing disabled tab; each tab passes its slot id to OnSlotSelected.
        /// </summary>
        private List<object> GetTypeTabBarParameters()
        {
            var listOfObject = new List<object>();
            var slots = _craftingSystem.GetEquipmentSlotList();

            var localizationSystem = Systems.Get<LocalizationSystem>();
            for (var i = 0; i < slots.Length; i++)
            {
                var slot = slots[i];
                listOfObject.Add(new TabBarButtonParameters
                {
                    ItemId = slot.Id,
                    Action = OnSlotSelected,
                    IconSprite = Systems.Get<IAffixesHolder>().Affixes.Icon.Format(slot.Name),
                    TitleText
                        = localizationSystem.Text(_craftingManufactureSlotBlueprintsLocKey,
                                                  localizationSystem.Text(
                                                      _craftingSystem.GetEquipmentSlotNameById(slot.Id)))
                });
            }

            // Extra tab with id -1 and a "locked" icon, shown but not clickable because IsEnabled
            // is false.
            listOfObject.Add(new TabBarButtonParameters
            {
                ItemId = -1,
                Action = OnSlotSelected,
                IconSprite = "locked",
                IsEnabled = false
            });
            return listOfObject;
        }

        private void OnSlotSelected(int newSelectedSlot)
        {
            // A new slot changes which blueprints exist, so the list is rebuilt with focus on its
            // first entry, then the list and quality bar are shown or hidden by whether any entry
            // remains, and the empty text is refreshed for the new slot.
            Model.SelectedSlotWodId = newSelectedSlot;
            RefreshList(true);
            UpdateListVisibilityState(SetsList.Parameters.EntriesParameters.Count > 0);
            ApplyEmptyListText();
        }

        protected override void ApplyEmptyListText()
        {
            var localizationSystem = Systems.Get<LocalizationSystem>();

            // Outside by-material mode both format arguments are empty strings, so only the key's
            // own text remains.
            EmptyList.Parameters.Text
                = localizationSystem.Text(_craftingManufactureByMaterialEmptyListLocKey,
                                          Model.ShowByMaterial
                                              ? localizationSystem.Text(
                                                  _craftingSystem.GetEquipmentSlotNameById(Model.SelectedSlotWodId))
                                              : string.Empty,
                                          Model.ShowByMaterial
                                              ? _craftingSystem.GetMaterialName(Model.SelectedMaterialWodId)
                                              : string.Empty);
        }

        protected override void UpdateListVisibilityState(bool visible)
        {
            base.UpdateListVisibilityState(visible);
            // The quality bar is hidden together with the list, so an empty list shows no quality
            // selector.
            _layoutInstance.GetSlot(QualityBar.SlotId).gameObject.SetActive(visible);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            QualityBarItems.As<EntryList>().Select(_selectedQuality - 1);
        }

        /// <summary>
        /// Each entry carries its quality (1 to 6) as the id handed back to OnQualitySelected.
        /// </summary>
        private List<object> GetQualityParameters()
        {
            var list = new List<object>();
            for (var quality = 1; quality <= 6; quality++)
                list.Add(new ItemAndActionParameters(quality, OnQualitySelected));

            return list;
        }

        private void OnQualitySelected(int newQuality)
        {
            // Picking the current quality again does nothing.
            if (_selectedQuality == newQuality)
                return;

            _selectedQuality = newQuality;
            // Only the quality on each entry changes, so the list is rebuilt without refocusing
            // and without a visibility update.
            RefreshList();
        }

        private void RefreshList(bool focusFirstEntry = false)
        {
            // Writes straight into SetsList's parameters; the widget is only updated if SetsList
            // resolves to a DynamicEntryList.
            GetParameters(out SetsList.Parameters.EntriesParameters, out SetsList.Parameters.EntriesIds);

            var container = SetsList.As<DynamicEntryList>();
            if (container)
            {
                container.UpdateData(SetsList.Parameters);
                if (focusFirstEntry)
                    container.ForceFocusEntryAtIndex(0);
            }
        }

        /// <summary>
        /// In by-material mode the query passes -1 for the set and the selected material; otherwise
        /// it passes the selected set and -1 for the material. The grouped result is flattened in
        /// its iteration order, with itemIds kept index-for-index with itemParameters.
        /// </summary>
        protected override void GetParameters(out List<object> itemParameters, out List<int> itemIds)
        {
            itemParameters = new List<object>();
            itemIds = new List<int>();

            var sortedDictionary = Model.ShowByMaterial
                                       ? _craftingSystem.GetEquimentLevelsToCraftBySlotAndSetAndMaterialIds(
                                           Model.SelectedSlotWodId, -1, Model.SelectedMaterialWodId)
                                       : _craftingSystem.GetEquimentLevelsToCraftBySlotAndSetAndMaterialIds(
                                           Model.SelectedSlotWodId, Model.SelectedSetId, -1);

            foreach (var groupEntry in sortedDictionary)
            {
                foreach (var item in groupEntry.Value)
                {
                    itemParameters.Add(new CraftingItemAndQualityParameters
                    {
                        ItemId = item.Id,
                        Quality = _selectedQuality,
                        Action = OnShowDetails
                    });

                    itemIds.Add(item.Id);
                }
            }
        }

        private static int CompareEquipmentByLevel(CraftingEquipmentLevelWod equipment0,
                                                   CraftingEquipmentLevelWod equipment1)
        {
            // Arguments are swapped to sort by descending level: levels 10 and 20 compare as
            // 20.CompareTo(10), so level 20 comes first.
            return equipment1.Level.CompareTo(equipment0.Level);
        }

        private void OnShowDetails(int equipmentLevelId)
        {
            var parameters = new CraftingEquipmentBlueprintDetailScreenParameters
            {
                EquipmentLevelId = equipmentLevelId
            };
            // Opens the blueprint detail screen through an event, passing only the chosen
            // equipment level id.
            EventsManager.SendEvent(new OpenScreen().Set(_blueprintDetailsScreen.AssetName, parameters));
        }

        protected override void ApplyTitleBar()
        {
            // In by-material mode the title names the material; otherwise it shows the selected
            // set's name.
            if (Model.ShowByMaterial)
                TitleBar.Parameters.Text
                    = Systems.Get<LocalizationSystem>().Text(_craftingManufactureByMaterialTitleLocKey,
                                                             _craftingSystem.GetMaterialName(
                                                                 Model.SelectedMaterialWodId));
            else
                TitleBar.Parameters.Text = _craftingSystem.GetEquipmentSetNameById(Model.SelectedSetId);
        }
    }
}
