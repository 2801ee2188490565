/*
 * Screen that shows a title bar, an optional upper list of main categories and a category list,
 * all from CraftingCategoryListScreenParameters. The title spawns alongside the lists, while the
 * two lists spawn in sequence, main list first.
 */
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Screens
{
    public class CraftingCategoryListScreen : ScreenWidget<CraftingCategoryListScreenParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBarBase))]
        protected StringSlotContent TitleBar;

        [SerializeField] [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent CategoryList;

        [SerializeField] [SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent MainCategoryList;

        protected override IPromise InitializeData()
        {
            CategoryList.Parameters.EntriesParameters = Model.Categories;
            TitleBar.Parameters.Text = Model.ListTitleId;
            MainCategoryList.Parameters.EntriesParameters = Model.MainCategories;
            
            // A null MainCategories resolves at once and its slot is never spawned; an empty but
            // non-null list is still spawned.
            return Promise.All(
                SpawnContentInLayout(TitleBar, TitleBar.Parameters),
                Promise.Sequence(
                    () => Model.MainCategories != null
                        ? SpawnContentInLayout(MainCategoryList, MainCategoryList.Parameters)
                        : Promise.Resolved(),
                    () => SpawnContentInLayout(CategoryList, CategoryList.Parameters))
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            
            // Bottom padding and spacing of 40 are applied only when the main list has at least
            // one entry; null or empty lists keep the layout defaults.
            if(MainCategoryList.Parameters.EntriesParameters != null && MainCategoryList.Parameters.EntriesParameters.Count > 0)
            {
                MainCategoryList.As<EntryList>().SetBottomPadding(40);
                MainCategoryList.As<EntryList>().SetSpacing(40);
            }
        }
    }
}
