/*
 * Extends ItemParameters with a list of item ids, a store-screen flag and a quantity callback. Set
 * fills the base item id first, then its own fields, and returns the same instance for chaining.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.UI.Widgets.Entries.Customization
{
    public class GridEntryParameters : ItemParameters
    {
        public List<int> ItemsIds;

        public bool IsStoreScreen;

        public Action<float, int> OnQuantityValueChanged;

        /// <summary>
        /// The quantity callback is optional and stays null when omitted.
        /// </summary>
        public GridEntryParameters Set(int itemId, List<int> itemsIds, bool isStoreScreen, Action<float, int> onQuantityValueChanged = null)
        {
            base.Set(itemId);
            this.ItemsIds = itemsIds;
            this.IsStoreScreen = isStoreScreen;
            this.OnQuantityValueChanged = onQuantityValueChanged;

            return this;
        }
    }
}
