/*
 * Event carrying a season id. Set stores the id and returns the event, so it can be chained when
 * sending.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class GetTopPlayersOfMtfSeasonEvent : GameEvent
    {
        public long SeasonId { get; set; }

        public GetTopPlayersOfMtfSeasonEvent Set(long seasonId)
        {
            SeasonId = seasonId;
            return this;
        }
    }
}
