/*
 * Reports the current fusion selection through public fields: the amount used per material
 * quality, the progress reached and the fusion cost.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.Crafting.Metadata;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Events
{
    public class CraftingFusionListUpdatedEvent : GameEvent
    {
        public Dictionary<CraftingMaterialQualityWod, long> UsedItems;
        public double CurrentProgressValue;
        public double FusionCost;
    }
}
