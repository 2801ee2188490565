/*
 * Event carrying how a guide ended: whether it succeeded, a localization key for the failure
 * reason, and the quest level id. Set fills all three and returns the same instance for chaining.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GuideFinishedEvent : GameEvent
    {
        public LocalizationKey FailureReasonKey { get; private set; }
        public bool DidGuideSucceed { get; private set; }
        public int QuestLevelWodId { get; private set; }

        public GuideFinishedEvent Set(bool didGuideSucceed, LocalizationKey failureReasonKey, int questLevelWodId)
        {
            this.DidGuideSucceed = didGuideSucceed;
            this.FailureReasonKey = failureReasonKey;
            this.QuestLevelWodId = questLevelWodId;
            return this;
        }
    }
}
