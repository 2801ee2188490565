/*
 * An entry in the alliance member list. For members of the player's own alliance, its main button
 * opens a manage dialog; for anyone else, it opens their profile. The manage dialog offers the
 * profile, and depending on ranks, promote and kick; kick goes through a confirmation dialog
 * before the kick event is sent. The entry also listens for member-kicked events. When it shows
 * the local player and was the one kicked, it opens a notice whose close action shuts both the
 * kick notice and the manage dialog.
 */
using ElroRia.Millenium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Alliance.Widgets.ConfirmationDialogs;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.Scripts.Alliance.Widgets.AllianceMembersScreen;
using ElroRia.Millenium.Scripts.Alliance.Widgets.RankChangeScreen;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELSALIA.Millennium
{
    public class AllianceMembersEntry : AllianceMembersEntryBase<AllianceMembersEntryParameters>
    {
        [SerializeField]
        private LocalizationKey _viewKey;
        [SerializeField]
        private LocalizationKey _manageKey;

        protected override Action GetAffirmitiveButtonAction()
        {
            // The action and the label key in GetAffirmativeLocaKey are chosen by the same flag,
            // so they always match.
            return Model.IsMemberOfOwnAlliance ? OnManageClick : OnViewProfileClicked;
        }

        protected override LocalizationKey GetAffirmativeLocaKey()
        {
            return Model.IsMemberOfOwnAlliance ? _manageKey : _viewKey;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<AllianceMemberKickedEvent>(OnAllianceMemberKickedEvent);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Every listener registered on this entry is removed after the base cleanup, including
            // the kicked-event listener.
            this.Listeners().RemoveAll();
        }

        private void OnManageClick()
        {
            AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
            // Kicking needs rank rights over the member's rank and is never offered on the
            // player's own entry.
            bool canKick = AllianceSystem.AllianceRightsRankHandler.CanKickMemberOfRank(Model.RankValue) && !IsSelf;
            var data = GetDialogParameters(canKick);
            EventsManager.SendEvent(new OpenDialog().Set(allianceHelper.AllianceManageMembersDialog.AssetName, data));
        }

        private void OnPromoteClicked()
        {
            AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
            EventsManager.SendEvent(new OpenScreen().Set(allianceHelper.RankChangeScreen.AssetName, new RankChangeScreenParameters()
            {
                MemberId = Model.MemberId
            }));
        }

        private void OnKickClicked()
        {
            AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
            // The member name fills both name arguments, and confirming runs OnKickConfirmed.
            EventsManager.SendEvent(new OpenDialog().Set(allianceHelper.AllianceInformationKickMemberDialog.AssetName, new AllianceKickPlayerDialogParameters(Model.MemberName,
                Model.MemberName, string.Empty, OnKickConfirmed)));
        }

        private void OnKickConfirmed()
        {
            // The kick event carries a single-member list for this entry.
            EventsManager.SendEvent(new KickAllianceMemberEvent().Set(AllianceSystem.AllianceId, new List<long>() { Model.MemberId }));
        }

        private void OnViewProfileClicked()
        {
            AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
            EventsManager.SendEvent(new OpenScreen().Set(allianceHelper.PlayerProfileScreen.AssetName, new PlayerProfileScreenParameters()
            {
                PlayerId = Model.MemberId
            }));
        }

        private void OnCloseDialog()
        {
            AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
            EventsManager.SendEvent(new CloseDialog().Set(allianceHelper.AllianceConfirmKickMemberDialog.AssetName));
            EventsManager.SendEvent(new CloseDialog().Set(allianceHelper.AllianceManageMembersDialog.AssetName));
        }

        private void OnAllianceMemberKickedEvent(AllianceMemberKickedEvent eventData)
        {
            // Reacts only if this entry is the local player and the event says this member was
            // kicked.
            if (Model.MemberId != Systems.Get<AccountSystem>().PlayerId || !eventData.KickedThisMember)
                return;
            AllianceHelper allianceHelper = AllianceSystem.AllianceHelper;
            EventsManager.SendEvent(new OpenDialog().Set(allianceHelper.AllianceConfirmKickMemberDialog.AssetName, new AllianceKickPlayerDialogParameters(eventData.AllianceMemberName,
                eventData.AllianceMemberName, string.Empty, OnCloseDialog)));
        }

        private AllianceMembersManageDialogParameters GetDialogParameters(bool canKick)
        {
            int lowPowerRankValue = AllianceSystem.AllianceRightsRankHandler.GetRankValueById(AllianceSystem.CurrentAllianceRankWodId);
            // If the local rank value is the minimum or not above the member's, only the profile
            // is offered; for example local 3 against member 3 gives view only, while local 5
            // against 3 adds promote.
            if (lowPowerRankValue == AllianceSystem.AllianceRightsRankHandler.GetRankMinValue() || lowPowerRankValue <= Model.RankValue)
                return new AllianceMembersManageDialogParameters().Set(OnViewProfileClicked, Model.MemberName, PlayerIcon.Parameters.SpriteId);
            // Promote is always offered here, and kick only when canKick is true; otherwise a null
            // kick action is passed.
            return canKick ? new AllianceMembersManageDialogParameters().Set
                                                                        (OnViewProfileClicked, Model.MemberName, PlayerIcon.Parameters.SpriteId,
                                                                        OnKickClicked, OnPromoteClicked)
                           : new AllianceMembersManageDialogParameters().Set
                                                                        (OnViewProfileClicked, Model.MemberName, PlayerIcon.Parameters.SpriteId,
                                                                        null, OnPromoteClicked);
        }
    }
}
