/*
 * Building tab that shows three crafting categories and turns each selection into an OpenScreen
 * event or a crafting system call. InitializeData first fetches the CraftingSystem, then builds
 * the entries and spawns the list. Manufacture opens its own screen and reports progress while a
 * task is current. Components rebuilds one entry per material family on each selection and adds a
 * crates entry as a main category. Inventory hands over to the crafting system's equipment screen.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.Buildings.Widgets.Parameters;
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public class BuildingCraftingTab : TabWidget<BuildingScreenParameters>
    {
        /// <summary>
        /// Set in InitializeData; the entry callbacks and the progress check read it, so it must be
        /// set before any entry is selected.
        /// </summary>
        private CraftingSystem _craftingSystem;

        [SerializeField] [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent CategoryList;

        /// <summary>
        /// Default target for OpenScreen when no custom screen is given; the next three references
        /// serve manufacture, material list and crates.
        /// </summary>
        [SerializeField] protected AssetReference _categoryListScreen;
        [SerializeField] protected AssetReference _manufactureCategoryListScreen;
        [SerializeField] protected AssetReference _materialsListScreen;
        [SerializeField] protected AssetReference _materialCratesScreen;
        [SerializeField] private LocalizationKey _manufactureLocKey;
        [SerializeField] private LocalizationKey _componentsLocKey;
        [SerializeField] private LocalizationKey _inventoryLocKey;
        [SerializeField] private LocalizationKey _cratesLocKey;

        protected override IPromise InitializeData()
        {
            _craftingSystem = Systems.Get<CraftingSystem>();
            CategoryList.Parameters.EntriesParameters = CreateCategoryTabParams();
            return Promise.All(
                SpawnContentInLayout(CategoryList, CategoryList.Parameters));
        }

        /// <summary>
        /// Wraps entries, title key and optional main categories in screen parameters and sends
        /// OpenScreen; a null customScreen falls back to _categoryListScreen.
        /// </summary>
        private void OpenScreen(string categoryScreen, List<object> entries, List<object> mainCategories = null,
            AssetReference customScreen = null)
        {
            var categoryListParameters = new CraftingCategoryListScreenParameters
            {
                Categories = entries,
                ListTitleId = categoryScreen,
                MainCategories = mainCategories,
            };
            EventsManager.SendEvent(new OpenScreen().Set((customScreen == null ? _categoryListScreen.AssetName : customScreen.AssetName),
                categoryListParameters));
        }
        
        /// <summary>
        /// Builds the top-level entries in display order: manufacture, components, inventory. Each
        /// has type None and category id -1, and every callback ignores the id it receives.
        /// </summary>
        private List<object> CreateCategoryTabParams()
        {
            var categoryListParameters = new List<object>();


            categoryListParameters.Add(GetCategoryParameter(CraftingCategoryType.None, _manufactureLocKey.Key, -1, (categoryId) =>
            {
                // Passes null entries and main categories, so the manufacture screen gets no lists
                // from this tab.
                OpenScreen(_manufactureLocKey.Key, null, null, _manufactureCategoryListScreen);
            }, HasCurrentManufacturingTask));

            // Built once per initialisation and captured by the components callback, so each
            // opening reuses this same parameters object inside a new list.
            var cratesCategory = new CraftingCategoryParameters().Set(CraftingCategoryType.MaterialCrate, 
                "CRAFTING", _cratesLocKey.Key, OnOpenMaterialCratesScreen);

            categoryListParameters.Add(GetCategoryParameter(CraftingCategoryType.None, _componentsLocKey.Key, -1, (categoryId) =>
            {
                OpenScreen(_componentsLocKey.Key, GetComponentsCategories(), new() { cratesCategory});
            }));

            categoryListParameters.Add(GetCategoryParameter(CraftingCategoryType.None, _inventoryLocKey.Key, -1, (categoryId) =>
            {
                _craftingSystem.OpenMainEquipmentScreen();
            }));

            return categoryListParameters;
        }
        
        private bool HasCurrentManufacturingTask()
        {
            return _craftingSystem.CurrentTask != null;
        }

        /// <summary>
        /// Always uses queue type "CRAFTING"; Icon and GoToAction keep their defaults.
        /// </summary>
        private CraftingCategoryParameters GetCategoryParameter(CraftingCategoryType categoryType, 
            string nameId, int categoryId,
            Action<int> onEntrySelected, Func<bool> checkProgressFunc = null, bool isLocked = false, string lockedText = null)
        {
            return new CraftingCategoryParameters
            {
                QueueTaskType = "CRAFTING",
                CategoryNameId = nameId,
                OnEntrySelected = onEntrySelected,
                ProgressFunc = checkProgressFunc,
                CategoryId = categoryId,

                IsLocked = isLocked,
                LockedText = lockedText,
                Category = categoryType
            };
        }
        
        /// <summary>
        /// One MaterialFamily entry per family, with the family id used both as CategoryId and to
        /// look up the name key; no families gives an empty list.
        /// </summary>
        private List<object> GetComponentsCategories()
        {
            var categories = new List<object>();

            var materialFamilies = _craftingSystem.GetMaterialFamilyList();
            foreach (var materialFamily in materialFamilies)
            {
                var familyWodId = materialFamily.Id;
                categories.Add(GetCategoryParameter(
                    CraftingCategoryType.MaterialFamily,
                    _craftingSystem.GetMaterialFamilyNameId(familyWodId),
                    familyWodId,
                    OnOpenComponentCategoryScreen));            
            }
            
            return categories;
        }
        
        /// <summary>
        /// Opens the material list screen with the given family id; SelectedItemId keeps its -1
        /// default.
        /// </summary>
        private void OnOpenComponentCategoryScreen(int familyWodId)
        {
            var materialListParameters = new CraftingMaterialListScreenParameters
            {
                SelectedFamilyWodId = familyWodId
            };

            EventsManager.SendEvent(new OpenScreen().Set(_materialsListScreen.AssetName, materialListParameters));
        }

        /// <summary>
        /// Ignores the id and opens the crates screen without parameters.
        /// </summary>
        private void OnOpenMaterialCratesScreen(int slotId)
        {
            EventsManager.SendEvent(new OpenScreen().Set(_materialCratesScreen.AssetName));
        }
    }
}
