/*
 * Item entry data with a quality, a list index, a master-craft flag and a click callback that
 * receives the entry's own parameters.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingItemAndQualityParameters : ItemAndActionParameters
    {
        public int Quality;
        public int IndexInList;
        public bool IsMasterCraft;
        public Action<CraftingItemAndQualityParameters> ItemClicked;
    }
}
