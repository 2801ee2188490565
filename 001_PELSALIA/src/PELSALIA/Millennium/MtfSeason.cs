/*
 * Holds one season and turns the server's relative timing into absolute start and end times. It
 * stores player and alliance ranking lists, and each time a list is set it announces the season
 * through CurrentMtfSeasonUpdatedEvent. The file also defines a points band struct whose
 * properties format a delivery-size threshold and a bonus percentage through the localization
 * system.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Mtf;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    public class MtfSeason
    {
        public MtfSeason(Season season, RankingPlayer playerRanking = null, RankingAlliance allianceRanking = null)
        {
            Id = season.Id;

            double currentTime = TimestampUtil.CurrentTime;

            // The start time is found by subtracting the elapsed seconds from now. At a current
            // time of 1000 with 300 seconds since start and a 600 second duration, StartTime is
            // 700 and EndTime is 1300.
            StartTime = currentTime - season.SecondsSinceStart;
            EndTime = StartTime + season.SecondsDuration;

            PlayerRanking = playerRanking;
            AllianceRanking = allianceRanking;
        }

        public long Id { get; private set; }

        public double StartTime { get; private set; }

        public double EndTime { get; private set; }

        /// <summary>
        /// Players and Alliances stay null until SetPlayers or SetAlliances is called, since the
        /// constructor leaves them unset.
        /// </summary>
        public List<RankingPlayer> Players { get; private set; }

        public List<RankingAlliance> Alliances { get; private set; }

        public RankingPlayer PlayerRanking { get; private set; }

        public RankingAlliance AllianceRanking { get; private set; }

        /// <summary>
        /// Each setter sends its own update event, so setting both lists sends two events.
        /// </summary>
        public void SetPlayers(List<RankingPlayer> players)
        {
            Players = players;
            EventsManager.SendEvent(new CurrentMtfSeasonUpdatedEvent().Set(this));
        }

        public void SetAlliances(List<RankingAlliance> alliances)
        {
            Alliances = alliances;
            EventsManager.SendEvent(new CurrentMtfSeasonUpdatedEvent().Set(this));
        }
    }

    public struct MtfUnobtaniniumPoints
    {
        public double PointsPerUnit;

        public long HighRange;

        public long LowRange;

        public string DeliverySize
        {
            // LowRange minus one is formatted with the greater-than key, so a LowRange of 100
            // formats 99.
            get => Systems.Get<MillenniumLocalizationSystem>().FormattedNumber(LowRange - 1, "value_quantity_greaterthan");
        }

        public string PointsBonus
        {
            // PointsPerUnit is treated as a multiplier and shown as a percentage above one: 1.25
            // gives 25 and 1 gives 0.
            get => Systems.Get<MillenniumLocalizationSystem>().Text("value_percentage_positive", ((PointsPerUnit - 1) * 100d).ToQuantityString());
        }

        public MtfUnobtaniniumPoints(long lowRange, long highRange, double pointsPerUnit)
        {
            HighRange = highRange;
            LowRange = lowRange;
            PointsPerUnit = pointsPerUnit;
        }
    }
}
