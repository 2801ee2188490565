/*
 * Data for one blueprint material slot; ChoosedMaterialQualityId defaults to -1, and OnClick
 * receives a parameters object of this type, so a handler can read Index and qualities.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingEquipmentBlueprintMaterialEntryParameters : WidgetParameters
    {
        public int MaterialCharacteristicId;
        public int DefaultQuality;
        public int ChoosedMaterialQualityId = -1;
        public int Index;
        public Action<CraftingEquipmentBlueprintMaterialEntryParameters> OnClick;
        public bool IsWarningActive;
    }
}
