using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Applies a delivery report to the season (the hand-in's points, as its dialog reckons them, to
    /// the player's and its alliance's; the milestones' rewards it lists flag an inventory change),
    /// then passes the report on as a client event and tells the ranking views to refresh.
    /// </summary>
    public class DeliveryMarchReportServerNotice : ServerNotice<DeliveryMarchReportNotice>
    {
        public DeliveryMarchReportServerNotice() : base(162)
        {

        }

        public override void ProcessNotice(DeliveryMarchReportNotice response)
        {
            MtfSystem mtfSystem = Systems.Get<MtfSystem>();
            long points = (long)(response.MillenniumDelivered * Systems.Get<ScheduledEventsSystem>().MtfHelper.GetHandInPointConversion(response.MillenniumDelivered));
            long alliancePoints = Systems.Get<AllianceSystem>().IsPlayerInAlliance() ? points : 0;
            bool bankUpdate = response.StatChanges != null && response.StatChanges.Count > 0;
            mtfSystem.UpdateSeasonPoints(mtfSystem.RegionalPoints + points, mtfSystem.RegionalPoints, mtfSystem.AlliancePoints + alliancePoints, mtfSystem.AlliancePoints, bankUpdate);
            EventsManager.SendEvent(new DeliveryMarchReportEvent().Set(response));
            EventsManager.SendEvent<MtfRankingsUpdateNecessaryEvent>(null);
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
