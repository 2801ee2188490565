/*
 * Tracking event for one step of the rating flow. Set stores the step and an optional star count,
 * which defaults to 0, and returns the instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class RateUsTrackingEvent : GameEvent
    {
        public RateUsTrackingStep RateUsTrackingStep { get; private set; }
        public int RatedStarCount { get; private set; }

        public RateUsTrackingEvent Set(RateUsTrackingStep rateUsTrackingStep, int ratedStarCount = 0)
        {
            RateUsTrackingStep = rateUsTrackingStep;
            RatedStarCount = ratedStarCount;
            return this;
        }
    }
}
