/*
 * Adapts the recruit entry to alliances: the model's MemberId holds an alliance id, and
 * AllianceManageState decides both where the alliance data comes from and what the affirmative
 * button does. InitializeParameters resolves and caches the alliance, and the size text and
 * portrait are then derived from it. Block and unblock each send a one-item
 * BlockUnblockAllianceEvent on behalf of the player's own alliance. Tapping the icon opens the
 * target alliance's public screen.
 */
using ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Millenium.Alliance;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class ManageAllianceEntry : AllianceRecruitEntry
    {
        private Com.Elroria.Millennium.Protobuf.Alliance.Alliance _alliance;

        protected override void InitializeParameters()
        {
            // BlockAlliance entries are looked up among search candidates; every other state looks
            // among blocked alliances, so the cached alliance is null if the id is not in that
            // list.
            _alliance = Model.AllianceManageState == AllianceManageCandidateState.BlockAlliance
                            ? Systems.Get<AllianceSystem>().GetAllianceCandidateById(Model.MemberId)
                            : Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.GetBlockedAllianceById(Model.MemberId);

            if (_alliance != null)
            {
                // Alliance size goes into the might label, formatted by the localization system;
                // with no alliance found, the label keeps its existing text.
                PlayerMight.Parameters.Text = Systems.Get<LocalizationSystem>().Number(_alliance.AllianceSize.CurrentAllianceSize);
            }
        }

        protected override System.Action GetAffirmitiveButtonAction()
        {
            switch (Model.AllianceManageState)
            {
                case AllianceManageCandidateState.BlockAlliance:
                    return OnBlockAlliance;
                case AllianceManageCandidateState.UnblockAlliance:
                    return OnUnBlockAlliance;
                default:
                    // Other states get no affirmative action.
                    return null;
            }
        }

        protected override IPromise SpawnPortrait()
        {
            var allianceSystem = Systems.Get<AllianceSystem>();

            var spriteId = allianceSystem.GetSymbolSpriteById(_alliance.AllianceSymbolWodId);

            // With no sprite, nothing is spawned and a resolved promise is returned, so
            // initialization is not held up.
            if (spriteId != null)
            {
                PlayerIcon.Parameters.SpriteId = spriteId;
                // The icon button spawns only after the icon itself.
                return SpawnContentInLayout(PlayerIcon, PlayerIcon.Parameters).Then(() => SpawnContentInLayout(PlayerIconButton, PlayerIconButton.Parameters));
            }
          
            return Promise.Resolved();
        }

        protected override string GetPortraitIcon() => Systems.Get<AllianceSystem>().GetSymbolSpriteById(_alliance.AllianceSymbolWodId);

        private void OnBlockAlliance()
        {
           var allianceId = Systems.Get<AllianceSystem>().AllianceId;
           var blockAlliance = new List<BlockUnblockAllianceParameters>()
           {
               new BlockUnblockAllianceParameters()
               {
                   TargetAllianceId = Model.MemberId,
                   ShouldBlockAlliance = AllianceBlockAlliance.Block
               }
           };
           EventsManager.SendEvent(new BlockUnblockAllianceEvent().Set(allianceId,blockAlliance));
        }

        private void OnUnBlockAlliance()
        {
            var allianceId = Systems.Get<AllianceSystem>().AllianceId;
            var blockAlliance = new List<BlockUnblockAllianceParameters>()
            {
                new BlockUnblockAllianceParameters()
                {
                    TargetAllianceId = Model.MemberId,
                    ShouldBlockAlliance = AllianceBlockAlliance.Unblock
                }
            };
            EventsManager.SendEvent(new BlockUnblockAllianceEvent().Set(allianceId, blockAlliance));
        }

        protected override void OnIconClicked()
        {
            Systems.Get<AllianceSystem>().AllianceHelper.OpenPublicAllianceScreen(Model.MemberId);
        }
    }
}
