/*
 * Data for a crafting item entry, adding owned amount, name, icon, tier color, used amount and a
 * deprecated flag to the base item id and action.
 */
using System;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingItemEntryParameters : ItemAndActionParameters
    {
        /// <summary>
        /// Passes itemId and action to the base constructor; UsedAmount is not set here and stays
        /// 0.
        /// </summary>
        public CraftingItemEntryParameters(int itemId, string name, string icon, ConsumableTierColors.TierColor color, 
            Action<int> action, long ownAmount, bool isDeprecated) : base(itemId, action)
        {
            OwnAmount = ownAmount;
            Name = name;
            Icon = icon;
            Color = color;
            IsDeprecated = isDeprecated;
        }

        /// <summary>
        /// Starts with zero owned, an empty name and icon, and a null Color, so readers of Color
        /// must allow for null.
        /// </summary>
        public CraftingItemEntryParameters()
        {
            OwnAmount = 0;
            Name = Icon = string.Empty;
            Color = null;
        }
        
        public long OwnAmount { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public ConsumableTierColors.TierColor Color { get; set; }
        public long UsedAmount;
        public bool IsDeprecated;
    }
}
