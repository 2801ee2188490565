/*
 * Serializable parameters for a header entry, which hold a list of label parameters, plus a
 * slot-content wrapper that carries them.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class MarchHeaderEntryParameters : WidgetParameters
    {
        public List<LabelParameters> Texts;
    }

    [System.Serializable]
    public class MarchHeaderEntrySlotContent : SlotContent
    {
        public MarchHeaderEntryParameters Parameters;
    }
}
