/*
 * Holds the parameters for one sub-category entry. Beyond the grid entry fields, it stores the
 * category, the store id and the callback for a consumable that runs out. Entries sort by the
 * display order that the consumables system gives their sub-category.
 */
namespace ElroRia.Millenium.Consumables.Widgets
{
    using System;
    using System.Collections.Generic;
    using ElroRia.Millenium.UI.Widgets.Entries.Customization;
    using ElroRia.Moonshots.Millenium.Consumables;
    using ElroRia.Moonshots.Shared;

    public sealed class ConsumablesSubcategoryEntryParameters
        : GridEntryParameters, IComparable<ConsumablesSubcategoryEntryParameters>
    {
        public int CategoryId;

        public Action<int> OnLastConsumableUsed;

        public int ConsumableStoreId;
        
        public ConsumablesSubcategoryEntryParameters Set(
            int categoryId,
            int itemId,
            List<int> items,
            bool isStoreScreen,
            int consumableStoreId,
            Action<int> onLastConsumableUsed = null,
            Action<long, long, long> onBuyInInventory = null,
            Action<float, int> onValueChanged = null)
        {
            // The sub-category id, the items, the store-screen flag and the value callback go to
            // the base Set, and the rest are stored here. Returning this lets construction and Set
            // be chained.
            Set(itemId, items, isStoreScreen, onValueChanged);
            CategoryId = categoryId;
            OnLastConsumableUsed = onLastConsumableUsed;
            ConsumableStoreId = consumableStoreId;
            return this;
        }

        public int CompareTo(ConsumablesSubcategoryEntryParameters other)
        {
            if (other == null)
            {
                // A null other sorts first, because this instance counts as greater.
                return 1;
            }

            var consumablesSystem = Systems.Get<ConsumablesSystem>();
            // ItemId is the sub-category id. Equal display orders compare as 0, and List.Sort may
            // then place those entries in either order.
            return consumablesSystem.GetGroupDisplayOrder(ItemId).CompareTo(
                 consumablesSystem.GetGroupDisplayOrder(other.ItemId));
        }
    }
}
