/*
 * Applies a delivery-march report from the server to the season state held in the shared
 * MtfSystem, then broadcasts an inventory update and a rankings refresh. The season is replaced
 * first, then the current and previous player and alliance points are applied. Points taken from
 * the notice override the values MtfSystem already holds.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Mtf;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;

namespace ElroRia.Millenium {
    public class DeliveryMarchReportServerNotice : ServerNotice<DeliveryMarchReportNotice> {
        public DeliveryMarchReportServerNotice() : base(498) { }

        public override void ProcessNotice(DeliveryMarchReportNotice response) {
            LogNotice(response);
            MtfSystem mtfSystemInstance = Systems.Get<MtfSystem>();
            // Current and previous scores both start at the held value. A notice without a player
            // block therefore gives a zero change for that side, for example 120 to 120.
            long playerScore = mtfSystemInstance.RegionalPoints;
            long pastPlayerScore = mtfSystemInstance.RegionalPoints;
            long allianceScore = mtfSystemInstance.AlliancePoints;
            long pastAllianceScore = mtfSystemInstance.AlliancePoints;

            if (response.Player != null) {
                playerScore = response.Player.TotalPoints;
                pastPlayerScore = response.PreviousPlayerPoints;
            }

            if (response.Alliance != null) {
                allianceScore = response.Alliance.TotalPoints;
                pastAllianceScore = response.PreviousAlliancePoints;
            }

            // Counts as a bank update only when the list exists and has at least one entry, so a
            // null or empty list gives false.
            bool bankUpdate = response.InventoryList != null && response.InventoryList.Count > 0;
            mtfSystemInstance.UpdateSeason(new MtfSeason(response.Season, response.Player, response.Alliance));
            mtfSystemInstance.UpdateSeasonPoints(playerScore, pastPlayerScore, allianceScore, pastAllianceScore, bankUpdate);
            // Sent whether or not the inventory list is null or empty.
            EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.InventoryList));
            EventsManager.SendEvent<MtfRankingsUpdateNecessaryEvent>(null);
        }
    }
}
