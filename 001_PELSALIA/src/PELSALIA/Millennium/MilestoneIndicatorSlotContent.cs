/*
 * Slot content carrying milestone marker parameters; each instance starts with its own parameters
 * object.
 */
using System;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [Serializable]
    public class MilestoneIndicatorSlotContent : SlotContent
    {
        public MilestoneIndicatorParameters Parameters = new MilestoneIndicatorParameters();
    }
}
