/*
 * Pairs a quest level wod id with a DisplayEvaTrigger value, both read-only.
 */
namespace PELSALIA.Millennium.Guidance
{
    public interface IEvaInGuidanceTrigger
    {
        int QuestLevelWodId { get; }
        DisplayEvaTrigger Trigger { get; }
    }
}
