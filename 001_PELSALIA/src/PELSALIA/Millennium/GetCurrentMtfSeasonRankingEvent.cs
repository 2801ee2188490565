/*
 * Event with no fields; sending it is its whole message.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetCurrentMtfSeasonRankingEvent : GameEvent
    {
    }
}
