/*
 * Holds the resource id, and a subcategory id, for one header resource entry; Set fills both and
 * returns this instance so calls can be chained.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Hud.Widgets.HudHeader
{
    public class HudHeaderResourceEntryParameters : WidgetParameters
    {
        public int ResourceId { get; private set; }
        public int SubCategoryId { get; private set; }

        public HudHeaderResourceEntryParameters Set(int resourceId, int subCategoryId)
        {
            ResourceId = resourceId;
            SubCategoryId = subCategoryId;
            return this;
        }
    }
}
