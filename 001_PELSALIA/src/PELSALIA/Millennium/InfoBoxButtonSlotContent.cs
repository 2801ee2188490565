/*
 * Serializable slot content pairing a slot with its InfoBoxButtonParameters.
 */
namespace PELSALIA.Millennium
{
    using System;
    using ElroRia.Moonshots.Shared;

    [Serializable]
    public class InfoBoxButtonSlotContent : SlotContent
    {
        public InfoBoxButtonParameters Parameters;
    }
}
