/*
 * Shows a tab listing the alliance's pending invitations and applications, and swaps to an
 * information widget when there are none. Activating the tab sends a request event carrying the
 * alliance id. Recruits-updated and member-joined events both run one handler. That handler
 * rebuilds the entries from the recruitment handler's recruit list and chooses which of the two
 * widgets is visible. Listeners are added and removed through the tab's overrides.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen.Tabs
{
    public class SentInvitesTab : TabWidget<ScreenParameters>
    {
        #region Serialized Slot containers

        [SerializeField]
        [SlotConstrain(constrainType: typeof(EntryList))]
        protected EntryListSlotContent SentInvitesList;

        [SerializeField]
        [SlotConstrain(constrainType: typeof(InformationWidget))]
        protected InformationSlotContent Information;

        #endregion

        /// <summary>
        /// Spawns both slots and runs the base initialization in parallel. The list starts with
        /// null parameters, so its entries are only filled in by OnAllianceRecruitsUpdated.
        /// </summary>
        protected override IPromise InitializeData()
        {
            return Promise.All(SpawnContentInLayout(SentInvitesList, null),
                SpawnContentInLayout(Information, Information.Parameters),
                base.InitializeData());
        }

        /// <summary>
        /// Activates screen / widget.
        /// Loads / spawns assets and initializes data.
        /// </summary>
        /// <returns></returns>
        public override IPromise Activate()
        {
            // Sends the request with the alliance id on every activation. The entries themselves
            // are not set here.
            EventsManager.SendEvent(new FindPlayersToJoinAllianceEvent()
                .Set(Systems.Get<AllianceSystem>().AllianceId, string.Empty));
            return base.Activate();
        }

        private void OnAllianceRecruitsUpdated(GameEvent eventData)
        {
            SentInvitesList.Parameters.EntriesParameters = GetSentInvitesEntriesParameters();
            SentInvitesList.As<EntryList>().UpdateData(SentInvitesList.Parameters);
            
            // An empty result hides the list and shows the information widget instead. For
            // example, zero pending recruits leaves only the information widget visible.
            var noEntries = SentInvitesList.Parameters.EntriesParameters.Count <= 0;
            SentInvitesList.As<EntryList>().Visible = !noEntries;
            Information.As<InformationWidget>().Visible = noEntries;
        }

        /// <summary>
        /// Keeps only recruits whose candidate state is APPLIED or INVITED, in list order. For
        /// example, recruits in states INVITED, APPLIED and any other state give two entries. Might
        /// is cast to int for each entry.
        /// </summary>
        private List<object> GetSentInvitesEntriesParameters()
        {
            List<AllianceRecruitVO> allianceRecruitVos = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.AllianceRecruits;
            List<object> sentInvitesEntriesParameters = new List<object>();
            for (int i = 0; i < allianceRecruitVos.Count; i++)
            {
                if (allianceRecruitVos[i].AlliancePlayerCandidateState ==
                    AlliancePlayerCandidateState.ALLIANCE_PLAYER_CANDIDATE_STATE_APPLIED ||
                    allianceRecruitVos[i].AlliancePlayerCandidateState ==
                    AlliancePlayerCandidateState.ALLIANCE_PLAYER_CANDIDATE_STATE_INVITED)
                {
                    sentInvitesEntriesParameters.Add(new AllianceRecruitEntryParameters(allianceRecruitVos[i].Player.Player.Name, allianceRecruitVos[i].Player.Player.Id, allianceRecruitVos[i].AlliancePlayerCandidateState, (int)allianceRecruitVos[i].Might, allianceRecruitVos[i].VisualWodId));
                }
            }
            return sentInvitesEntriesParameters;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Both events share one handler, so a member joining also rebuilds the pending list.
            this.Listeners()
                .Add<AllianceRecruitsUpdatedEvent>(OnAllianceRecruitsUpdated)
                .Add<AllianceMemberJoinedEvent>(OnAllianceRecruitsUpdated);
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Clears every listener registered through this.Listeners() on this tab, after the
            // base removal has run.
            this.Listeners().RemoveAll();
        }
    }
}
