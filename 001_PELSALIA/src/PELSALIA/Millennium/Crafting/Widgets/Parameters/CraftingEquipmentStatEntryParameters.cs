/*
 * Data for one stat line; CompareValue defaults to NaN rather than zero, marking that no
 * comparison value was set.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingEquipmentStatEntryParameters : WidgetParameters
    {
        public double CurrentValue;
        public double CompareValue = Double.NaN;
        public int StatId;
        public bool IsBonusStat;
    }
}
