/*
 * Serializable slot content holding section title parameters, created with their parameterless
 * constructor.
 */
using System;

namespace ElroRia.Moonshots.Shared
{
    [Serializable]
    public class SectionTitleSlotContent : SlotContent
    {
        public SectionTitleParameters Parameters = new SectionTitleParameters();
    }
}
