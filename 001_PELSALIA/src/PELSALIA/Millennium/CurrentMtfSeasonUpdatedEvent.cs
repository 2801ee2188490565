/*
 * Event carrying an MtfSeason. Set stores it and returns the event, so it can be built and sent in
 * one expression.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class CurrentMtfSeasonUpdatedEvent : GameEvent
    {
        public MtfSeason Season;

        public CurrentMtfSeasonUpdatedEvent Set(MtfSeason season)
        {
            Season = season;
            return this;
        }
    }
}
