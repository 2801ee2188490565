/*
 * Event requesting guidance for a quest level, in step-by-step or direct form, which
 * GuidanceSystem handles; Set fills both properties and returns the same instance.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GuideQuestEvent : GameEvent
    {
        public int QuestLevelWodId { get; private set; }

        public GuidanceType GuidanceToFollow { get; private set; }

        public GuideQuestEvent Set(int questLevelWodId, GuidanceType guidanceType)
        {
            this.QuestLevelWodId = questLevelWodId;
            this.GuidanceToFollow = guidanceType;
            return this;
        }

        public enum GuidanceType
        {
            StepByStep,
            Direct
        }
    }
}
