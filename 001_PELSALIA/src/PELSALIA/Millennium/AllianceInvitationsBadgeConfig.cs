/*
 * Badge asset that counts received alliance invitations and reports that count only while the
 * player has no alliance.
 */
using UnityEngine;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets;
using ElroRia.Moonshots.Shared;
using AllianceInvitesTab = ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "AllianceInvitationsBadgeConfig", menuName = "ScriptableObjects/BadgeConfig/AllianceInvitationsBadgeConfig")]
    public class AllianceInvitationsBadgeConfig : BadgeConfigBase
    {
        public override void CheckForChanges()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            var noAlliance = allianceSystem.PlayerAlliance == null;
            var count = allianceSystem.AllianceRecruitmentHandler.GetInvitesCategoryListByType(AllianceInvitesTab.BaseAllianceInvitesCategoryType.ReceivedInvitations).Count;
            // Example: four received invitations give 4 with no alliance and 0 once PlayerAlliance
            // is set. The count is read in both cases.
            OnCheckForChanges(noAlliance ? count : 0);
        }
    }
}
