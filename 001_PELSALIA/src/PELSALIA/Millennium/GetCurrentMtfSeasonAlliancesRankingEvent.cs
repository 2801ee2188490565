/*
 * Payload-free event, identified to its listeners by its type only.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetCurrentMtfSeasonAlliancesRankingEvent : GameEvent
    {
    }
}
