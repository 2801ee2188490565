/*
 * Slot content paired with badge parameters, created with default values.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class BadgeWidgetSlotContent : SlotContent
    {
        public BadgeWidgetParameters Parameters = new BadgeWidgetParameters();
    }
}
