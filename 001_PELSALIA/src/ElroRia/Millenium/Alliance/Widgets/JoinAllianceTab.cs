/*
 * Lets the player search alliances by name and lists the candidates the alliance system holds. A
 * submitted search string is length-checked and sent as GetAllianceCandidatesForPlayerEvent. When
 * AllianceCandidatesUpdatedEvent arrives, the entry parameters and ids are rebuilt from the
 * candidate list and the first entry is focused. The information widget shows only for an empty
 * result. Activate resends the current input when it differs from the value it last sent, and
 * Dispose resets that remembered value.
 */
using System;
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance.Widgets.JoinAlliance;
using ElroRia.Millenium.UI.Events.Dialog;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance;

namespace ElroRia.Millenium.Alliance.Widgets
{
    public class JoinAllianceTab : TabWidget<ScreenParameters>
    {
        #region Properties
        
        /// <summary>
        /// Inclusive length bounds for a search. With these defaults, lengths 3 through 20 are
        /// sent, and anything shorter or longer opens the error dialog.
        /// </summary>
        [UnityEngine.SerializeField] protected int MinCharacterLimit = 3;
        [UnityEngine.SerializeField] protected int CharacterLimit = 20;
        
        [UnityEngine.SerializeField] private ErrorCodes _invalidStringDialogData = ErrorCodes.JoinAllianceInvalidName;

        /// <summary>
        /// The input Activate last sent. The starting value makes the first activation send a
        /// request unless the field holds exactly that text.
        /// </summary>
        private string _savedInputValue = "-1";

        #endregion

        #region Slots
        
        [SlotConstrain(typeof(ImageWidget))]
        [UnityEngine.SerializeField] protected ImageSlotContent Background;

        [SlotConstrain(typeof(EntryList))]
        [UnityEngine.SerializeField] protected EntryListSlotContent AllianceList;

        [SlotConstrain(typeof(SearchInputField))]
        [UnityEngine.SerializeField] protected SlotContent SearchInput;
        
        [SlotConstrain(typeof(InformationWidget))]
        [UnityEngine.SerializeField] protected InformationSlotContent Inforamtion;

        #endregion

        #region Initialization
        
        protected override IPromise InitializeData()
        {
            AllianceList.Parameters.EntriesParameters = GetJoinAllianceEntriesParameters();
            AllianceList.Parameters.EntriesIds = GetJoinAllianceEntryIdsParameters();

            
            return Promise.All(
                base.InitializeData(),
                SpawnContentInLayout(Background, Background.Parameters),
                SpawnContentInLayout(SearchInput, new SearchInputFieldParameters(OnSearchButton)),
                SpawnContentInLayout(Inforamtion, Inforamtion.Parameters),
                SpawnContentInLayout(AllianceList, AllianceList.Parameters)
            );
        }
        
        public override void OnInitialized()
        {
            base.OnInitialized();
            // Hidden at start, so only a candidates update decides whether it shows.
            Inforamtion.As<InformationWidget>().Visible = false;
        }
        
        private void OnSearchButton(string value)
        {
            // Empty input is ignored without a dialog. Example with the defaults: "ab" (length 2)
            // and a 21-character string both open the error dialog, while "abc" sends the search.
            if (string.IsNullOrEmpty(value))
                return;

            if (value.Length > CharacterLimit)
            {
                EventsManager.SendEvent(new OpenErrorDialog(_invalidStringDialogData));
                return;
            }

            if (value.Length < MinCharacterLimit)
            {
                EventsManager.SendEvent(new OpenErrorDialog(_invalidStringDialogData));
                return;
            }

            EventsManager.SendEvent(new GetAllianceCandidatesForPlayerEvent().Set(value));
        }

        #endregion

        #region Entry List Helper Methods

        /// <summary>
        /// A candidate whose AllianceId matches a sent application is tagged SentApplications, so
        /// its row shows the withdraw label and a disabled decide button. All other candidates get
        /// None.
        /// </summary>
        private List<object> GetJoinAllianceEntriesParameters()
        {
            var returnList = new List<JoinAllianceEntryParameters>();
            var allianceList = Systems.Get<AllianceSystem>().GetAllianceCandiadatesList();
            var applications = Systems.Get<AllianceSystem>().AllianceRecruitmentHandler.AllianceSentApplicationsList;

            foreach (var alliance in allianceList)
            {
                returnList.Add(new JoinAllianceEntryParameters(alliance, applications.Exists(a => a.AllianceId == alliance.AllianceId)
                    ? AllianceInvitesTab.BaseAllianceInvitesCategoryType.SentApplications : AllianceInvitesTab.BaseAllianceInvitesCategoryType.None));
            }

            return returnList.ConvertAll<object>((JoinAllianceEntryParameters entry) => entry);
        }

        /// <summary>
        /// Builds ids in the same order as the entry parameters, so index i of both lists describes
        /// the same alliance. Each id is the AllianceId cast to int.
        /// </summary>
        private List<int> GetJoinAllianceEntryIdsParameters()
        {
            var entryIdList = new List<int>();
            var allianceList = Systems.Get<AllianceSystem>().GetAllianceCandiadatesList();
            
            for (int i = 0; i < allianceList.Count; i++)
            {
                entryIdList.Add((int)allianceList[i].AllianceId);
            }

            return entryIdList;
        }
        #endregion

        #region Event Callbacks

        private void OnAllianceCandidatesUpdated(AllianceCandidatesUpdatedEvent eventData)
        {
            AllianceList.Parameters.EntriesParameters = GetJoinAllianceEntriesParameters();
            AllianceList.Parameters.EntriesIds = GetJoinAllianceEntryIdsParameters();
            
            AllianceList.As<EntryList>().UpdateData(AllianceList.Parameters);

            // Focus goes to the first id, or to -1 when the list is empty.
            if (AllianceList.Parameters.EntriesIds.Count > 0)
            {
                FocusListItem(AllianceList, AllianceList.Parameters.EntriesIds[0]);
            }
            else
            {
                FocusListItem(AllianceList, -1);
            }

            // The information widget appears only when the rebuilt list has no entries.
            Inforamtion.As<InformationWidget>().Visible = AllianceList.Parameters.EntriesParameters.Count <= 0;
        }

        #endregion
        
        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            this.Listeners().Add<AllianceCandidatesUpdatedEvent>(OnAllianceCandidatesUpdated);
        }

        public override IPromise Activate()
        {
            var currentInputFieldValue = SearchInput.As<SearchInputField>().GetCurrentValue();
            // Only a changed input triggers a request, so returning to the tab with the same text
            // does not search again. This path sends the value without the length checks that
            // OnSearchButton applies.
            if (!currentInputFieldValue.Equals(_savedInputValue))
            {
                EventsManager.SendEvent(new GetAllianceCandidatesForPlayerEvent().Set(SearchInput.As<SearchInputField>().GetCurrentValue()));
                _savedInputValue = currentInputFieldValue;
            }

            return base.Activate();
        }

        public override void Dispose()
        {
            // Restoring the starting value means the next Activate after disposal sends the
            // request again.
            _savedInputValue = "-1";
            base.Dispose();
        }
    }
}
