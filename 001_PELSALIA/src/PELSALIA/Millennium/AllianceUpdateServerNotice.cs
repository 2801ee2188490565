using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Splits one alliance notice into separate client events. Each optional part is checked on its
    /// own, so one notice can carry several changes at once.
    /// </summary>
    public class AllianceUpdateServerNotice : ServerNotice<AllianceUpdateNotice>
    {
        /// <summary>
        /// These event objects are created once and reused through Set, so every notice overwrites
        /// the same instances rather than allocating new ones.
        /// </summary>
        private ServerAllianceUpdatedEvent _serverAllianceUpdateEvent = new ServerAllianceUpdatedEvent();
        private ServerAllianceMemberJoinedEvent _serverAllianceMemberJoinedEvent = new ServerAllianceMemberJoinedEvent();
        private ServerAllianceMemberUpdatedEvent _serverAllianceMemberUpdatedEvent = new ServerAllianceMemberUpdatedEvent();
        private ServerAllianceMemberLeftEvent _serverAllianceMemberLeftEvent = new ServerAllianceMemberLeftEvent();
        private ServerAllianceUpdatedMemberKickedEvent _serverAllianceUpdateMemberKickedEvent = new ServerAllianceUpdatedMemberKickedEvent();
        private ServerAllianceLeadershipTransferedEvent _serverAllianceLeadershipTransferedEvent = new ServerAllianceLeadershipTransferedEvent();
        private RemoveAllianceHelpOfPlayerIdEvent _removeAllianceHelpOfPlayerIdEvent = new RemoveAllianceHelpOfPlayerIdEvent();
        public AllianceUpdateServerNotice() : base(100) { }

        public override void ProcessNotice(AllianceUpdateNotice response)
        {
            if (response.UpdatedAlliance != null)
            {
                EventsManager.SendEvent(_serverAllianceUpdateEvent.Set(response.UpdatedAlliance));
            }

            // Only a positive id counts as a disband; a zero id means the notice carries no
            // disband.
            if (response.DisbandedAllianceId > 0)
            {
                EventsManager.SendEvent<ServerDisbandedAllianceEvent>();
            }
            if (response.MemberJoined != null)
            {
                EventsManager.SendEvent(_serverAllianceMemberJoinedEvent.Set(response.MemberJoined));
            }

            if (response.UpdatedMember != null)
            {
                EventsManager.SendEvent(_serverAllianceMemberUpdatedEvent.Set(response.UpdatedMember));
            }
            // A leaving or kicked member also has their alliance help entries removed by player
            // id, so the help list drops requests from people no longer in the alliance.
            if (response.MemberLeaved != null)
            {
                EventsManager.SendEvent(_serverAllianceMemberLeftEvent.Set(response.MemberLeaved));
                EventsManager.SendEvent(_removeAllianceHelpOfPlayerIdEvent.Set(response.MemberLeaved.Id));
            }
            if (response.MemberKicked != null)
            {
                // The kicked event takes a list, so the single kicked player is wrapped in a
                // one-item list.
                EventsManager.SendEvent(_serverAllianceUpdateMemberKickedEvent.Set(new System.Collections.Generic.List<Com.Elroria.Millennium.Protobuf.Player.Player>() {response.MemberKicked}));
                EventsManager.SendEvent(_removeAllianceHelpOfPlayerIdEvent.Set(response.MemberKicked.Id));
            }
            if (response.OldAllianceLeader != null)
            {
                // Sends the updated alliance along with the old leader, and this is sent even when
                // UpdatedAlliance is null.
                EventsManager.SendEvent(_serverAllianceLeadershipTransferedEvent.Set(response.OldAllianceLeader, response.UpdatedAlliance));
            }

            if (response.AllianceCatalogItems != null && response.AllianceCatalogItems.Count > 0)
            {
                // Clearing the store values locally. Not the best solution but solving the problem of the view not being updated
                // Description: Alliance A has a store item that should refresh on refill. For this the store is simple cleared.
                // Alliance B should also get the information of the missing store item, but does not get the information since all items are stored for every alliance
                // but the are filtered before processing by alliance. As alliance A has 0 items it will not fire the update process in AllianceDataLocal.cs:128.
                var storeReset = response.AllianceCatalogItems.Count == 1 && response.AllianceCatalogItems[0].MemberIdsWishedItem.Count <= 0;
                // A single item that no member has wished for is read as a store reset, so the
                // list is emptied before it is sent and listeners receive zero items.
                if (storeReset)
                {
                    response.AllianceCatalogItems.Clear();
                }

                EventsManager.SendEvent(new ServerAllianceCatalogUpdatedEvent().Set(response.AllianceCatalogItems));
            }

            if (response.AllianceStoreItems != null && response.AllianceStoreItems.Count > 0)
            {
                EventsManager.SendEvent(new ServerAllianceStoreUpdatedEvent().Set(response.AllianceStoreItems));
            }

            if (response.AllianceStats != null && response.AllianceStats.Count > 0)
            {
                EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.AllianceStats.ToValueStatList()));
            }

            if (response.DailyFundsloyaltyHelpBar != null)
            {
                EventsManager.SendEvent(new ServerDailyFundsLoyalityUpdatedEvent().Set(response.DailyFundsloyaltyHelpBar));
            }

            // Full help lists are sent only when there is no single help update in the same
            // notice; otherwise the single update below takes their place.
            if (response.Helps != null && response.SingleAllianceHelpUpdate == null && response.HasAllianceHelpData)
            {
                EventsManager.SendEvent(new ServerAllianceHelpUpdatedEvent().Set(response.Helps));
            }

            if (response.SingleAllianceHelpUpdate != null && response.HasAllianceHelpData)
            {
                EventsManager.SendEvent(new ServerSingleAllianceHelpUpdatedEvent().Set(response.SingleAllianceHelpUpdate));
            }

            if (response.RallyCountTargetingMembers != null)
            {
                EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(response.RallyCountTargetingMembers.RallyCountTargetingMembers));
            }

            if (response.RalliesCreated != null)
            {
                // IMPORTANT: Due to the broad caching of this notice we also need to add those wordObjects to the WordMapSystem
                Systems.Get<WorldMapSystem>().UpdateObjects(response.RalliesCreated.WorldMapObjects, null); 
                    
                // Players, alliances and then marches for new rallies follow the world map update, so
                // the objects and the marches' references are already present when these events are handled.
                EventsManager.SendEvent(new ServerPlayersUpdateEvent().Set(response.RalliesCreated.Players));
                EventsManager.SendEvent(new ServerAlliancesUpdateEvent().Set(response.RalliesCreated.Alliances));
                EventsManager.SendEvent(new ServerUpdateMarchesEvent().Set(response.RalliesCreated.Rallies));
            }
        }

        public override void ProcessMockResponse()
        {
        }
    }
}
