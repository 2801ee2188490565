/*
 * Two payload-free events that switch the recommended quest highlight off and back on.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Events
{
    public class DisableRecommendedQuestHighlighterEvent : GameEvent
    {
    }

    public class EnableRecommendedQuestHighlighterEvent : GameEvent
    {
    }
}
