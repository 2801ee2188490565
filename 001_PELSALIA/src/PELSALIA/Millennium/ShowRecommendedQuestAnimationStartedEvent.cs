/*
 * Game event with no payload; handlers react to its type alone.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ShowRecommendedQuestAnimationStartedEvent : GameEvent
    {
    }
}
