/*
 * Keeps an enemy base info box's action buttons current by refreshing them on world-map info
 * updates for its own owner only, and on alliance recruit updates only when a recruit exists for
 * that owner.
 */
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium {
    public class EnemyPlayerBaseInfoBox : PlayerBaseInfoBox {
        protected override void AddListeners() {
            base.AddListeners();
            this.Listeners().Add<AllianceRecruitsUpdatedEvent>(OnAllianceRecruitsUpdatedEvent);
        }

        protected override void OnWorldMapPlayerInfoUpdatedEvent(WorldMapPlayerInfoUpdatedEvent eventData) {
            if (eventData.WorldMapPlayerInfo.PlayerId == OwnerId) {
                base.OnWorldMapPlayerInfoUpdatedEvent(eventData);
                UpdateButtons();
            }
        }

        private void OnAllianceRecruitsUpdatedEvent(AllianceRecruitsUpdatedEvent eventData) {
            AllianceRecruitmentHandler allianceRecruitmentHandler = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler;

            // A null lookup means there is no recruit for OwnerId, and in that case the buttons
            // are left as they were.
            bool showAllianceJoinButton = allianceRecruitmentHandler.GetAllianceRecruitById(OwnerId) != null;

            if (showAllianceJoinButton) {
                UpdateButtons();
            }
        }
    }
}
