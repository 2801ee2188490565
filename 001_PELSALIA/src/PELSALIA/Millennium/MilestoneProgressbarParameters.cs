/*
 * Carries the milestone bar's input: the current amount, the thresholds and the style config. Set
 * fills all three and returns the instance for chaining.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class MilestoneProgressbarParameters : WidgetParameters
    {
        public long CurrentAmount;
        public List<IMilestoneThreshold> Thresholds = new List<IMilestoneThreshold>();
        public MilestoneStyleConfig MilestoneStyleConfig;
        
        public MilestoneProgressbarParameters Set(List<IMilestoneThreshold> thresholds, long currentAmount, MilestoneStyleConfig milestoneStyleConfig)
        {
            // Stores the caller's list itself, not a copy; the widget treats its last entry as the
            // largest amount.
            Thresholds = thresholds;
            CurrentAmount = currentAmount;
            MilestoneStyleConfig = milestoneStyleConfig;
            return this;
        }
    }
}
