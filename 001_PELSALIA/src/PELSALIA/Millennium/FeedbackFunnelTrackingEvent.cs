/*
 * Game event carrying a feedback source and feedback text; Set fills both and returns the same
 * instance, so the event can be built and sent inline.
 */
using ElroRia.Moonshots.Shared;
using Elroria.Core.Tracking;

namespace PELSALIA.Millennium
{
    public class FeedbackFunnelTrackingEvent: GameEvent
    {
        public FeedbackSource FeedbackSource { get; private set; }
        public string FeedbackText { get; private set; }

        public FeedbackFunnelTrackingEvent Set(FeedbackSource feedbackSource, string feedbackText)
        {
            FeedbackSource = feedbackSource;
            FeedbackText = feedbackText;
            return this;
        }
    }
}
