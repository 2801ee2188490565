/*
 * Dialog parameters carrying the raw entry list for a treasures dialog. The parameterless
 * constructor starts with an empty list; the other keeps the given list reference.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.WorldMap.Prospecting.Widgets.TreasuresDialog
{
    public class TreasuresDialogParameters : DialogParameters
    {
        public TreasuresDialogParameters(List<object> entryParameters)
        {
            EntryParameters = entryParameters;
        }

        public TreasuresDialogParameters()
        {
            EntryParameters = new List<object>();
        }

        public List<object> EntryParameters { get; private set; }
    }
}
