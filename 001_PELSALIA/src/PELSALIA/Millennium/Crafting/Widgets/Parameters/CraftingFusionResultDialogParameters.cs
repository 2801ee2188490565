/*
 * Serializable dialog parameters with two material ids that can only be written through Set, which
 * assigns both and returns the same instance for chaining.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    [Serializable]
    public class CraftingFusionResultDialogParameters : DialogParameters
    {
        public int ResultMaterialId { get; private set; }
        public int StartedMaterialId { get; private set; }

        public CraftingFusionResultDialogParameters Set(int resultMaterialId, int startedMaterialId)
        {
            ResultMaterialId = resultMaterialId;
            StartedMaterialId = startedMaterialId;
            return this;
        }
    }
}
