/*
 * Builds the list of recipients the mail composer can pick from, on top of the shared alliance
 * members screen. InitializeData stores the current player's id so that CanAddMemberToTheList can
 * leave the player out. Picking any row passes its id to the model's pick callback and closes the
 * screen. When the player's rank allows mailing the whole alliance, a row for the alliance itself
 * goes ahead of the rows the base adds.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Mail.Parameters;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Mail.Widgets
{
    public sealed class MailAllianceMembersScreen : BaseAllianceMembersScreen<MailAllianceMembersScreenParameters>
    {
        private long _currentPlayerId;

        protected override IPromise InitializeData()
        {
            _currentPlayerId = Systems.Get<PlayerProfileSystem>().CurrentPlayerLastSavedProfileData.PlayerId;
            return base.InitializeData();
        }


        protected override void OnMemberClicked(long memberId)
        {
            Model.OnPickAllianceMembers(memberId);
            Close();
        }
        
        protected override void CompileOwnList(ref List<object> entryList, ref List<Widget> prefabList)
        {
            var allianceSystem = Systems.Get<AllianceSystem>();
            
            //NOTE: IF NO RIGHTS TO SEND, DON'T ADD
            if (allianceSystem.AllianceRightsRankHandler.CanSendMailToWholeAlliance())
            {
                // The alliance row uses the alliance id as its member id and zero for the two
                // other values, and MailAllianceMembersEntry recognises it by that id.
                var ownEntry = new AllianceMembersEntryParameters(allianceSystem.PlayerAlliance.AllianceName, allianceSystem.AllianceId, 0, 0)
                    .Set(OnMemberClicked);
            
                entryList.Add(ownEntry);
                // entryList and prefabList are filled in step, so each entry's prefab sits at the
                // same index.
                prefabList.Add(MemberEntryPrefab);
            }
            
            base.CompileOwnList(ref entryList, ref prefabList);
        }

        protected override bool CanAddMemberToTheList(long playerId)
        {
            // Only the current player's own id is filtered out, and every other member stays
            // pickable.
            return _currentPlayerId != playerId;
        }
    }
}
