/*
 * Drives a tab with a search field, a list of blocked entries and a list of search results.
 * InitializeData fills the blocked list and spawns everything. The information panel starts hidden
 * and is shown only when a search result list is empty. Searches are sent as events, and event
 * handlers rebuild the lists by calling the virtual Get…EntriesParameters methods. A subclass
 * overrides those methods together with AddListener and OnSearchButton to reuse the same flow for
 * other targets. Activating the tab empties the search results first.
 */
using ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class BlockingPlayersTab : TabWidget<ScreenWithTabsParameters>
    {
        [SerializeField, SlotConstrain(typeof(InformationWidget))]
        protected InformationSlotContent Information;

        [SerializeField, SlotConstrain(typeof(SearchInputField))]
        protected SlotContent SearchInputField;

        [SerializeField, SlotConstrain(typeof(SectionTitle))]
        protected SectionTitleSlotContent LowerHeader;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent BlockedPlayer;

        [SerializeField, SlotConstrain(typeof(EntryList))]
        protected EntryListSlotContent SearchedPlayer;

        /// <summary>
        /// Maximum search length in characters; longer input is dropped without sending a search.
        /// </summary>
        [SerializeField]
        protected int CharacterLimit = 20;

        protected override IPromise InitializeData()
        {
            // Filled before spawning so the blocked list appears populated; the search list spawns
            // with whatever its parameters already hold.
            BlockedPlayer.Parameters.EntriesParameters = GetBlockedEntryParameters();
            return Promise.All(base.InitializeData(),
                               SpawnContentInLayout(SearchInputField,
                                                   new SearchInputFieldParameters(OnSearchButton)),
                               SpawnContentInLayout(BlockedPlayer, BlockedPlayer.Parameters),
                               SpawnContentInLayout(Information, Information.Parameters),
                               SpawnContentInLayout(LowerHeader, LowerHeader.Parameters),
                               SpawnContentInLayout(SearchedPlayer, SearchedPlayer.Parameters));
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Stays hidden until a search result arrives; OnSearchUpdatedEvent then sets its
            // visibility.
            Information.As<InformationWidget>().Visible = false;
        }

        protected override void AddListeners()
        {
            base.AddListeners();
            // Subclass hook: overriding AddListener changes which events drive the refresh
            // handlers without touching the base registration.
            AddListener();
        }

        protected override void RemoveListeners()
        {
            base.RemoveListeners();
            // Removes every listener this widget registered, whichever AddListener variant added
            // them.
            this.Listeners().RemoveAll();
        }

        public override IPromise Activate()
        {
            // Clears the existing list object in place and pushes it to the spawned list. Base
            // activation runs only after that update resolves, so old results are gone before the
            // tab activates.
            SearchedPlayer.Parameters.EntriesParameters.Clear();
            return SearchedPlayer.As<EntryList>().UpdateData(SearchedPlayer.Parameters).Then(base.Activate);
        }

        protected virtual void AddListener()
        {
            this.Listeners().Add<AllianceRecruitsUpdatedEvent>(OnSearchUpdatedEvent)
                .Add<BlockedUnblockedPlayersEvent>(OnBlockedUnblockedEvent);
        }

        protected virtual List<object> GetBlockedEntryParameters()
        {
            var entriesParameters = new List<object>();
            var allianceHandler = Systems.Get<AllianceSystem>()
                                         .AllianceRecruitmentHandler;

            for (var i = 0; i < allianceHandler.BlockedPlayers.Count; i++)
            {
                var isAlreadyMember = Systems.Get<AllianceSystem>()
                                            .AllianceMemberHandler.IsAllianceMember(allianceHandler.BlockedPlayers[i]
                                                                                                .Player.Id);
                // Blocked players who are already members of the alliance are left out.
                if (!isAlreadyMember)
                {
                    entriesParameters.Add(new
                        AllianceRecruitEntryParameters(allianceHandler.BlockedPlayers[i].Player.Name,
                                                    allianceHandler.BlockedPlayers[i].Player.Id,
                                                    AllianceManageCandidateState.UnblockPlayer,
                                                    (int) allianceHandler.BlockedPlayers[i].Might,
                                                    allianceHandler.BlockedPlayers[i].Player.Icon));
                }
            }

            return entriesParameters;
        }

        /// <summary>
        /// Reads the list from the recruitment handler, not from an event payload, so handlers can
        /// call this with any event or with null.
        /// </summary>
        protected virtual List<object> GetSearchedForEntriesParameters() => Systems
                                                                           .Get<AllianceSystem>()
                                                                           .AllianceRecruitmentHandler
                                                                           .GetAllianceBlockablePlayerList();

        protected virtual void OnSearchButton(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Length
                                          > CharacterLimit)
            {
                return;
            }

            // Sends the player's alliance id together with the search text; the results list
            // refreshes only when AllianceRecruitsUpdatedEvent is received.
            EventsManager.SendEvent(new FindPlayersToJoinAllianceEvent().Set(Systems
                                                                            .Get<AllianceSystem>()
                                                                            .AllianceId,
                                                                        value));
        }


        /// <summary>
        /// eventData is never read, which allows OnBlockedUnblockedEvent to pass null.
        /// </summary>
        protected void OnSearchUpdatedEvent(GameEvent eventData)
        {
            SearchedPlayer.Parameters.EntriesParameters = GetSearchedForEntriesParameters();
            SearchedPlayer.As<EntryList>().UpdateData(SearchedPlayer.Parameters);
            // For example, zero entries makes the panel visible and three entries hide it.
            Information.As<InformationWidget>().Visible = SearchedPlayer.Parameters.EntriesParameters.Count <= 0;
        }

        protected void OnBlockedUnblockedEvent(GameEvent eventData)
        {
            BlockedPlayer.Parameters.EntriesParameters = GetBlockedEntryParameters();
            BlockedPlayer.As<EntryList>().UpdateData(BlockedPlayer.Parameters);
            // After the blocked list changes, the search results and the information panel are
            // also rebuilt from current handler data.
            OnSearchUpdatedEvent(null);
        }

        protected void OnBlockedUpdatedEvent(GameEvent eventData)
        {
            // Unlike OnBlockedUnblockedEvent, this leaves the search results untouched.
            BlockedPlayer.Parameters.EntriesParameters = GetBlockedEntryParameters();
            BlockedPlayer.As<EntryList>().UpdateData(BlockedPlayer.Parameters);
        }
    }
}
