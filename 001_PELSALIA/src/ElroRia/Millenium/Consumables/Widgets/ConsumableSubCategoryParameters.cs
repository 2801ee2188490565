/*
 * Parameters for a consumable subcategory: a category id, a store id and an optional item to
 * focus.
 */
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Consumables.Widgets {
    public sealed class ConsumableSubCategoryParameters : WidgetParameters {
        public int CategoryId { get; private set; }
        public int ConsumableStoreId { get; private set; }
        /// <summary>
        /// Stays 0 unless SetFocus is called. Set does not reset it.
        /// </summary>
        public int ItemFocusId { get; private set; }

        /// <summary>
        /// Returns this instance so that SetFocus can be chained after it.
        /// </summary>
        public ConsumableSubCategoryParameters Set(int categoryId, int consumableStoreId) {
            CategoryId = categoryId;
            ConsumableStoreId = consumableStoreId;
            return this;
        }

        public ConsumableSubCategoryParameters SetFocus(int itemFocusId) {
            ItemFocusId = itemFocusId;
            return this;
        }
    }
}
