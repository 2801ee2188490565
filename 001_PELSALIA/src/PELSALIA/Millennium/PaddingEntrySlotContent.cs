/*
 * Serializable slot content carrying parameters for a PaddingEntry.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class PaddingEntrySlotContent : SlotContent
    {
        public PaddingEntryParameters Parameters;
    }
}
