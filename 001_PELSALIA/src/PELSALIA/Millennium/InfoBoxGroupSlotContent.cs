/*
 * Serializable slot content that pairs a slot with InfoBoxGroupParameters for group widgets.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Millenium.WorldMap;
    using System;
    using ElroRia.Moonshots.Shared;

    [Serializable]
    public class InfoBoxGroupSlotContent : SlotContent
    {
        public InfoBoxGroupParameters Parameters;
    }
}
