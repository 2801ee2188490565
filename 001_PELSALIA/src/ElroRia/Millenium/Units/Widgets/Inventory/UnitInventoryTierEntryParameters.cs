/*
 * Carries one tier's display data: the label text and paired lists of entry parameters and asset
 * ids, kept in the same order.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Units.Widgets.Inventory
{
    public class UnitInventoryTierEntryParameters : WidgetParameters
    {
        public string TierLabel;
        public List<object> UnitEntryParamList;
        public List<int> UnitEntryIdList;
    }
}
