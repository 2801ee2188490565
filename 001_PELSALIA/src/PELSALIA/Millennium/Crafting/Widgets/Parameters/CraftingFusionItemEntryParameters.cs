/*
 * Adds a used flag, a fusion value and an int-and-long change callback to crafting item entry
 * data.
 */
using System;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingFusionItemEntryParameters : CraftingItemEntryParameters
    {
        public bool IsUsed;
        public double FusionValue;

        public Action<int, long> OnItemUseChanged;
    }
}
