/*
 * Materials widget data: the entry list starts empty rather than null, SelectedInList defaults to
 * -1, and Close is a callback with no arguments.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Crafting.Widgets.Parameters
{
    public class CraftingEquipmentBlueprintMaterialsWidgetParameters : WidgetParameters
    {
        public List<object> Materials = new();
        public CraftingEquipmentBlueprintMaterialEntryParameters MaterialParameters;
        public int SelectedInList = -1;
        public Action Close;
        public string TitleText;
    }
}
