/*
 * Reuses the blocked-players tab for alliances by overriding its data sources and events. A search
 * sends GetAllianceCandidatesForPlayerEvent, results come from the alliance system's blockable
 * candidate list, and the blocked list is built from the recruitment handler's blocked alliances.
 * The base class's refresh handlers are rewired to alliance events, so the spawning and refresh
 * flow stays in BlockingPlayersTab.
 */
using ElroRia.Millenium.Alliance.Widgets.SendViewAllianceInviteScreen;
using ElroRia.Millenium.Alliance;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;


namespace PELSALIA.Millennium
{
    public class BlockingAlliancesTab : BlockingPlayersTab
    {
        protected override List<object> GetSearchedForEntriesParameters()
        {
            var candidateList = Systems
                               .Get<AllianceSystem>()
                               .GetBlockableAllianceCandiadatesList();
            return candidateList;
        }

        /// <summary>
        /// Replaces the base player listeners entirely instead of adding to them.
        /// BlockedAlliancesUpdatedEvent refreshes only the blocked list.
        /// </summary>
        protected override void AddListener()
        {
            this.Listeners()
                .Add<AllianceCandidatesUpdatedEvent>(OnSearchUpdatedEvent)
                .Add<BlockedAlliancesUpdatedEvent>(OnBlockedUpdatedEvent)
                .Add<BlockedUnblockedAllianceEvent>(OnBlockedUnblockedEvent);
        }

        protected override List<object> GetBlockedEntryParameters()
        {
            var entriesParameters = new List<object>();
            var allianceHandler = Systems.Get<AllianceSystem>()
                                         .AllianceRecruitmentHandler;

            for (var i = 0; i < allianceHandler.BlockedAlliances.Count; i++)
            {
                var allianceNameAndTag = Systems.Get<AllianceSystem>()
                                                .
                                                    AllianceHelper
                                                .GenericNameTag.Text(allianceHandler.BlockedAlliances[i].AllianceTag,
                                                                  allianceHandler.BlockedAlliances[i].AllianceName);
                // Every blocked alliance is listed, without the membership filter used for
                // players. The alliance size fills the numeric slot that the player tab uses for
                // might, and the icon argument is 0.
                entriesParameters.Add(new
                    AllianceRecruitEntryParameters(allianceNameAndTag,
                                                allianceHandler.BlockedAlliances[i].AllianceId,
                                                AllianceManageCandidateState.UnblockAlliance,
                                                allianceHandler.BlockedAlliances[i].AllianceSize.CurrentAllianceSize,
                                                0));
            }

            return entriesParameters;
        }

        protected override void OnSearchButton(string value)
        {
            // Same guard as the base class: empty text, or text longer than CharacterLimit (20 by
            // default), sends nothing.
            if (string.IsNullOrEmpty(value) || value.Length
                                          > CharacterLimit)
            {
                return;
            }

            EventsManager.SendEvent(new GetAllianceCandidatesForPlayerEvent().Set(value));
        }
    }
}
