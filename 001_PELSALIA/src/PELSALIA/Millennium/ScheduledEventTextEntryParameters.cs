/*
 * Parameters for a text entry, and a slot that holds them. Clone makes a shallow copy with
 * MemberwiseClone, so reference fields such as Padding are shared with the original.
 */
namespace PELSALIA.Millennium
{
    using ElroRia.Moonshots.Shared;
    using System;

    using UnityEngine;

    [Serializable]
    public class ScheduledEventTextEntryParameters : WidgetParameters, ICloneable
    {
        public string LocalizedText { get; set; }

        public TextStyleConfig TextStyle;

        public LocalizationKey LocalizationKey;

        public ColorReference BackgroundColor;

        public RectOffset Padding;

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    [Serializable]
    public class ScheduledEventTextEntrySlotContent : SlotContent
    {
        public ScheduledEventTextEntryParameters Parameters;
    }
}
