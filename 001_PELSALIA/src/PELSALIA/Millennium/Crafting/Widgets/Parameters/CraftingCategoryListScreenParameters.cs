/*
 * Carries a title key and two entry lists to a category list screen; MainCategories may be null.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingCategoryListScreenParameters : ScreenParameters
    {
        public List<object> Categories;
        public string ListTitleId;
        public List<object> MainCategories;
    }
}
