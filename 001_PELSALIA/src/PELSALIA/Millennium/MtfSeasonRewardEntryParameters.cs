/*
 * Data for one reward row: the icon sprite ids, the label text and the button action.
 */
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MtfSeasonRewardEntryParameters : WidgetParameters
    {
        public List<string> IconIds;
        public string Text;
        public Action Action;

        public MtfSeasonRewardEntryParameters()
        {
            // Starting with an empty list means the entry's icon loop sees a count of zero when no
            // icons were added.
            IconIds = new List<string>();
        }
    }
}
