/*
 * Game event with no fields; its type alone is the signal.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class SendQueryQuestEvent : GameEvent
    {
    }
}
