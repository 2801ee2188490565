/*
 * Game event with no payload; its type alone is the signal.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ShowCollectCompletedQuestHintEvent : GameEvent
    {
    }
}
