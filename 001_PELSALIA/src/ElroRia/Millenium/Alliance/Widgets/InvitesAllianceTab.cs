/*
 * Shows the alliance invitation categories in a list, or an information widget when there are no
 * invites. InitializeData fills the list parameters and spawns the list and information slots.
 * Activate and each ReceivedAllianceInvitationEvent call UpdateEntries. UpdateEntries reads both
 * category counts from the alliance recruitment handler, decides which of the two widgets is
 * visible, and pushes fresh parameters into the list. Until the list content has spawned,
 * UpdateEntries does nothing.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.AllianceInvitesTab;
using ElroRia.Millenium.Alliance.Widgets.JoinAlliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class InvitesAllianceTab : TabWidget<ScreenParameters>
    {
        #region Slots
        
        [SlotConstrain(typeof(EntryList))]
        [UnityEngine.SerializeField] protected EntryListSlotContent AllianceInvitations;
        
        [SlotConstrain(typeof(InformationWidget))]
        [UnityEngine.SerializeField] protected InformationSlotContent Information;

        #endregion

        #region Initialization

        protected override IPromise InitializeData()
        {
            // The parameters must be in place before the spawn below reads them.
            AllianceInvitations.Parameters.EntriesParameters = GetEntryParameters();
            
            // Sequence keeps this order: base data first, then the list, then the information
            // widget.
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(AllianceInvitations, AllianceInvitations.Parameters),
                () => SpawnContentInLayout(Information, Information.Parameters)
            );
        }
        
        public override IPromise Activate()
        {
            // Refreshes before base activation so visibility matches the current counts when the
            // tab appears.
            UpdateEntries();
            return base.Activate();
        }

        #endregion

        #region Adding And Removing Listeners

        protected override void AddListeners()
        {
            this.Listeners().Add<ReceivedAllianceInvitationEvent>(OnReceivedAllianceInvitationEvent);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        #endregion

        #region Entry List Methods

        /// <summary>
        /// Always yields exactly two category entries, received invitations then sent applications,
        /// no matter how many items each holds. ConvertAll only upcasts to object to match the
        /// EntriesParameters list type.
        /// </summary>
        private static List<object> GetEntryParameters()
        {
            var list = new List<BaseAllianceInvitesCategoryListParameters>
            {
                new BaseAllianceInvitesCategoryListParameters(BaseAllianceInvitesCategoryType.ReceivedInvitations),
                new BaseAllianceInvitesCategoryListParameters(BaseAllianceInvitesCategoryType.SentApplications)
            };

            return list.ConvertAll<object>((BaseAllianceInvitesCategoryListParameters entries) => entries);
        }
        
        private void OnReceivedAllianceInvitationEvent(ReceivedAllianceInvitationEvent eventData)
        {
            UpdateEntries();
        }

        private void UpdateEntries()
        {
            // Guards against activation or an event arriving before the list slot has spawned its
            // widget.
            if (AllianceInvitations.contentInstance == null)
                return;
            
            var allianceRecruitmentHandler = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler;
            var receivedInvitationCount =
                allianceRecruitmentHandler.GetInvitesCategoryListByType(BaseAllianceInvitesCategoryType
                    .ReceivedInvitations).Count;
            var sentApplicationCount =
                allianceRecruitmentHandler.GetInvitesCategoryListByType(BaseAllianceInvitesCategoryType
                    .SentApplications).Count;

            // Example: 0 received and 2 sent gives 2 > 0, so the list shows and the information
            // widget hides. 0 and 0 shows only the information widget.
            var invitesExist = sentApplicationCount + receivedInvitationCount > 0;
            Information.As<InformationWidget>().Visible = !invitesExist;
            AllianceInvitations.As<EntryList>().Visible = invitesExist;

            // With no invites the list stays hidden and its data is left as it was.
            if (!invitesExist)
                return;
            
            AllianceInvitations.Parameters.EntriesParameters = GetEntryParameters();
            AllianceInvitations.As<EntryList>().UpdateData(AllianceInvitations.Parameters);
        }

        #endregion
    }
}
