// Stand-in for the game's server: alliances (create, join or apply, invite, decide applications,
// open recruitment, members and ranks, leadership, kick, leave, disband, description, headline,
// language and symbol, asking and giving help on running tasks, blocked alliances and players, the
// catalog and store purchases and the wish list, the rally warning), answered
// from the request and the alliances in the World; the members online hear of the changes
// (AllianceUpdate notice).
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Alliance;
using Com.Elroria.Millennium.Protobuf.Alliance.Catalog;
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using Com.Elroria.Millennium.Protobuf.Alliance.Help;
using Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy;
using Com.Elroria.Millennium.Protobuf.Alliance.Rallies;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using Id = ElroRia.Moonshots.CoreNetwork.MessageId;
using ProtoAlliance = Com.Elroria.Millennium.Protobuf.Alliance.Alliance;
using ProtoPlayer = Com.Elroria.Millennium.Protobuf.Player.Player;
using PlayerWithMight = Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight;

namespace GameServer
{
    public static class AllianceHandlers
    {
        /// <summary>
        /// Help a player may give a day before the daily bar is full.
        /// </summary>
        private const int AllianceUpdateNoticeId = 100;
        private const int MaxDailyHelp = 30;
        /// <summary>
        /// Helps one task may receive, and the seconds each help takes off it.
        /// </summary>
        private const int MaxHelpsPerTask = 10;
        private const int HelpSeconds = 60;
        /// <summary>
        /// The daily help bar's steps (the client's DailyAllianceHelpRewards): each step reached
        /// gives the helper loyalty points and its alliance funds.
        /// </summary>
        private const int HelpsPerRewardStep = 10;
        private const int FundsPerRewardStep = 100;
        private const int LoyaltyPerRewardStep = 10;
        private const int AllianceFundStatId = 15;
        private const int LoyaltyPointsStatId = 16;

        /// <summary>
        /// The alliance's news (AllianceUpdate notice) to its online members but the one who made it.
        /// </summary>
        public static void Notify(Server server, AllianceState alliance, AllianceUpdateNotice notice, PlayerState actor)
        {
            foreach (long id in alliance.Members)
            {
                PlayerState member = server.World.Find(id);
                if (member != actor)
                    server.PushTo(member, AllianceUpdateNoticeId, notice.ToBytes());
            }
        }

        private static long RemainingSeconds(World.ServerMarch march)
        {
            return march.March.DurationData.SecondsDuration - march.March.DurationData.SecondsSinceStart;
        }

        /// <summary>A player takes a place at the lowest rank (its first alliance grants the join reward); the members hear of it.</summary>
        public static void Join(Server server, AllianceState alliance, PlayerState player, PlayerState actor = null)
        {
            bool first = !player.HasEverBeenInAlliance;
            server.World.AddMember(alliance, player, World.LowestRank);
            if (first)
                QuestHandlers.GrantOneTimeReward(server, player, QuestRules.AllianceJoinRewardWodId);
            Notify(server, alliance, new AllianceUpdateNotice { MemberJoined = server.World.ToMember(player), UpdatedAlliance = server.World.ToMessage(alliance) }, actor ?? player);
        }

        /// <summary>A member leaves; the others hear of it.</summary>
        public static void Leave(Server server, AllianceState alliance, PlayerState player)
        {
            server.World.RemoveMember(alliance, player);
            Notify(server, alliance, new AllianceUpdateNotice { MemberLeaved = server.World.ToMessage(player), UpdatedAlliance = server.World.ToMessage(alliance) }, player);
        }

        /// <summary>
        /// The alliance invites a player, who is told of it if online (an invitation update, its
        /// player id left 0, as the client reads it).
        /// </summary>
        public static void Invite(Server server, AllianceState alliance, PlayerState player)
        {
            if (!alliance.Invited.Contains(player.Id))
                alliance.Invited.Add(player.Id);
            server.PushTo(player, CcmType.AllianceInviteUpdateNotice, new AllianceInviteUpdateNotice
            {
                InvitationParameters = new AllianceInvitation { AllianceId = alliance.Id },
                AllianceName = alliance.Name
            }.ToBytes());
        }

        public static void Register(Server server)
        {
            World world = server.World;

            server.On<CreateAllianceRequest>((int)Id.NETWORK_RPC_CREATE_ALLIANCE, (session, request) =>
            {
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : session.Player.AllianceId > 0 ? AccountHandlers.Refused("Already in an alliance")
                    : string.IsNullOrWhiteSpace(request.Name) || string.IsNullOrWhiteSpace(request.Tag) || world.AllianceNameTaken(request.Name, request.Tag)
                        ? AccountHandlers.Error(ErrorCodes.JoinAllianceInvalidName, "Name or tag empty or taken")
                        : null;
                if (error != null)
                    return Reply.Fail(new CreateAllianceResponse { Error = error }.ToBytes());

                AllianceState alliance = world.CreateAlliance(session.Player, request.Name, request.Tag, request.Description, request.LanguageWodId, request.IconWodId);
                return Reply.Ok(new CreateAllianceResponse
                {
                    Alliance = world.ToMessage(alliance),
                    AllianceRankWodId = session.Player.AllianceRankWodId,
                    StatList = AllianceStats(alliance, session.Player)
                }.ToBytes());
            });

            server.On<JoinAllianceRequest>((int)Id.AllianceJoinAllianceRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId)
                    : session.Player.AllianceId > 0 ? AccountHandlers.Refused("Already in an alliance")
                    : alliance.Members.Count >= World.MaxAllianceMembers ? AccountHandlers.Refused("The alliance is full")
                    : alliance.BlockedPlayers.Contains(session.Player.Id) ? AccountHandlers.Refused("Blocked by the alliance")
                    : null;
                if (error != null)
                    return Reply.Fail(new JoinAllianceResponse { Error = error }.ToBytes());

                // An open alliance, or one that invited the player, takes the player in at the
                // lowest rank; any other records an application (rank 0) for its officers to decide.
                if (alliance.Recruitment == OpenRecruitmentOption.Open || alliance.Invited.Contains(session.Player.Id))
                    Join(server, alliance, session.Player);
                else if (!alliance.Applicants.Contains(session.Player.Id))
                {
                    alliance.Applicants.Add(session.Player.Id);
                    // The online members who may manage invitations hear of the applicant (its id, no alliance name).
                    byte[] applied = new AllianceInviteUpdateNotice { InvitationParameters = new AllianceInvitation { AllianceId = alliance.Id, PlayerId = session.Player.Id } }.ToBytes();
                    foreach (long id in alliance.Members)
                    {
                        PlayerState member = world.Find(id);
                        if (OfficerError(member, alliance) == null)
                            server.PushTo(member, CcmType.AllianceInviteUpdateNotice, applied);
                    }
                }
                return Reply.Ok(new JoinAllianceResponse
                {
                    Alliance = world.ToMessage(alliance),
                    AllianceRankWodId = session.Player.AllianceRankWodId,
                    StatList = session.Player.AllianceId == alliance.Id ? AllianceStats(alliance, session.Player) : new List<Stat>()
                }.ToBytes());
            });

            server.On<DecideAllianceCandidateApplicationRequest>((int)Id.AllianceDecideCandidateApplicationRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                PlayerState candidate = world.Find(request.CandidateId);
                bool withdraw = request.ShouldAcceptApplication == AllianceApplicationDecision.Withdraw;
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : alliance == null || candidate == null || !alliance.Applicants.Contains(candidate.Id) ? AccountHandlers.Refused("No such application")
                    // The candidate withdraws its own application; an officer's decline button sends Withdraw too.
                    : withdraw && candidate == session.Player ? null
                    : OfficerError(session.Player, alliance)
                      ?? (request.ShouldAcceptApplication == AllianceApplicationDecision.Accept && candidate.AllianceId > 0 ? AccountHandlers.Refused("The candidate is in an alliance")
                          : request.ShouldAcceptApplication == AllianceApplicationDecision.Accept && alliance.Members.Count >= World.MaxAllianceMembers ? AccountHandlers.Refused("The alliance is full")
                          : null);
                if (error != null)
                    return Reply.Fail(new DecideAllianceCandidateApplicationResponse { Error = error }.ToBytes());

                DecideAllianceCandidateApplicationResponse response = new DecideAllianceCandidateApplicationResponse { RejectedPlayerIds = new List<long>() };
                if (request.ShouldAcceptApplication == AllianceApplicationDecision.Accept)
                {
                    Join(server, alliance, candidate, session.Player);
                    response.NewAllianceMember = world.ToMember(candidate);
                }
                else
                {
                    alliance.Applicants.Remove(candidate.Id);
                    response.RejectedPlayerIds.Add(candidate.Id);
                }
                response.Alliance = world.ToMessage(alliance);
                return Reply.Ok(response.ToBytes());
            });

            server.On<SetAllianceOpenRecruitmentOptionRequest>((int)Id.AllianceSetAllianceOpenRecruitmentOptionRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                if (error != null)
                    return Reply.Fail(new SetAllianceOpenRecruitmentOptionResponse { Error = error }.ToBytes());

                alliance.Recruitment = request.AllowAutomaticRecruitment;
                return Reply.Ok(new SetAllianceOpenRecruitmentOptionResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<GetAllianceStoreItemsRequest>((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_GET_ALLIANCE_STORE_ITEMS_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                if (error != null)
                    return Reply.Fail(new GetAllianceStoreItemsResponse { Error = error }.ToBytes());
                return Reply.Ok(new GetAllianceStoreItemsResponse { AllianceStoreItems = StoreItems(alliance) }.ToBytes());
            });

            server.On<GetAllianceCatalogWishedItemsRequest>((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_GET_ALLIANCE_CATALOG_WISHED_ITEMS_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                return error != null
                    ? Reply.Fail(new GetAllianceCatalogWishedItemsResponse { Error = error }.ToBytes())
                    : Reply.Ok(new GetAllianceCatalogWishedItemsResponse { Items = WishedItems(alliance) }.ToBytes());
            });

            // A member wishes for a catalog item once, and takes back only its own wish.
            server.On<AddItemToAllianceWishListRequest>((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_ADD_ITEM_TO_ALLIANCE_WISHLIST_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                List<long> wishers;
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.Wishes.TryGetValue(request.ItemWodId, out wishers) && wishers.Contains(session.Player.Id) ? AccountHandlers.Refused("Already wished for " + request.ItemWodId) : null);
                if (error != null)
                    return Reply.Fail(new AddItemToAllianceWishListResponse { Error = error }.ToBytes());
                if (!alliance.Wishes.ContainsKey(request.ItemWodId))
                    alliance.Wishes[request.ItemWodId] = new List<long>();
                alliance.Wishes[request.ItemWodId].Add(session.Player.Id);
                return Reply.Ok(new AddItemToAllianceWishListResponse { Items = WishedItems(alliance), AllianceStoreItems = new List<Quantity>() }.ToBytes());
            });

            server.On<RemoveItemFromAllianceWishListRequest>((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_REMOVE_ITEM_FROM_ALLIANCE_WISHLIST_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                List<long> wishers;
                ErrorMessage error = MemberError(session, alliance)
                    ?? (!alliance.Wishes.TryGetValue(request.ItemWodId, out wishers) || !wishers.Contains(session.Player.Id) ? AccountHandlers.Refused("No wish for " + request.ItemWodId) : null);
                if (error != null)
                    return Reply.Fail(new RemoveItemFromAllianceWishListResponse { Error = error }.ToBytes());
                alliance.Wishes[request.ItemWodId].Remove(session.Player.Id);
                if (alliance.Wishes[request.ItemWodId].Count == 0)
                    alliance.Wishes.Remove(request.ItemWodId);
                return Reply.Ok(new RemoveItemFromAllianceWishListResponse { Items = WishedItems(alliance) }.ToBytes());
            });

            // An officer buys catalog items into the alliance store with the alliance's funds, at
            // the catalog's price.
            server.On<PurchaseItemFromAllianceCatalogRequest>((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_PURCHASE_ITEM_FROM_ALLIANCE_CATALOG_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ConsumableStoreWod price = request.Item == null ? null : world.StorePrice(request.Item.WodId, world.AllianceCatalogId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance)
                    ?? (price == null ? AccountHandlers.Refused("Not in the alliance catalog") : null)
                    ?? (request.Item.Amount <= 0 || alliance.Funds < (double)price.Quantity * request.Item.Amount ? AccountHandlers.Refused("Not enough alliance funds") : null);
                if (error != null)
                    return Reply.Fail(new PurchaseItemFromAllianceCatalogResponse { Error = error }.ToBytes());
                alliance.Funds -= (double)price.Quantity * request.Item.Amount;
                long held;
                alliance.Store.TryGetValue(request.Item.WodId, out held);
                alliance.Store[request.Item.WodId] = held + request.Item.Amount;
                return Reply.Ok(new PurchaseItemFromAllianceCatalogResponse
                {
                    AllianceCatalogItems = WishedItems(alliance),
                    AllianceStoreItems = StoreItems(alliance),
                    AllianceFundStat = new Stat { StatId = price.TargetCostWodId, CurrentValue = alliance.Funds }
                }.ToBytes());
            });

            // A member takes items the alliance store holds into its inventory, paying the store's
            // price from its own stat (loyalty points).
            server.On<PurchaseItemFromAllianceStoreRequest>((int)GooglePlayServicesAllianceCatalogHandlingMessageCode.ALLIANCECATALOG_MSGID_PURCHASE_ITEM_FROM_ALLIANCE_STORE_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ConsumableStoreWod price = request.Item == null ? null : world.StorePrice(request.Item.WodId, world.AllianceStoreId);
                long held = 0;
                ErrorMessage error = MemberError(session, alliance)
                    ?? (price == null ? AccountHandlers.Refused("Not in the alliance store") : null)
                    ?? (request.Item.Amount <= 0 || !alliance.Store.TryGetValue(request.Item.WodId, out held) || held < request.Item.Amount ? AccountHandlers.Refused("The alliance store holds too few") : null)
                    ?? (session.Player.StatValue(price.TargetCostWodId) < (double)price.Quantity * request.Item.Amount ? AccountHandlers.Refused("Not enough " + price.TargetCostWodId) : null);
                if (error != null)
                    return Reply.Fail(new PurchaseItemFromAllianceStoreResponse { Error = error }.ToBytes());
                session.Player.Stats[price.TargetCostWodId] = session.Player.StatValue(price.TargetCostWodId) - (double)price.Quantity * request.Item.Amount;
                if (held == request.Item.Amount)
                    alliance.Store.Remove(request.Item.WodId);
                else
                    alliance.Store[request.Item.WodId] = held - request.Item.Amount;
                session.Player.AddConsumables(request.Item.WodId, request.Item.Amount);
                return Reply.Ok(new PurchaseItemFromAllianceStoreResponse
                {
                    UpdatedAllianceStoreItems = StoreItems(alliance),
                    LoyaltyPointsStat = session.Player.StatList(new[] { price.TargetCostWodId })[0],
                    InventoryList = session.Player.ConsumableList()
                }.ToBytes());
            });

            // The alliances whose name holds the pattern (all when none, but the player's own), but
            // those that blocked it; with the player's invitations and applications.
            server.On<GetAllianceCandidatesForPlayerRequest>((int)Id.AllianceGetAllianceCandidatesForPlayerRequest, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GetAllianceCandidatesForPlayerResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                GetAllianceCandidatesForPlayerResponse response = new GetAllianceCandidatesForPlayerResponse
                {
                    ListAllianceCandidates = new List<ProtoAlliance>(),
                    ListAlliancesInvitation = new List<AllianceInvitation>(),
                    ListAlliancesApplication = new List<AllianceInvitation>()
                };
                foreach (AllianceState alliance in world.Alliances())
                {
                    if (alliance.Id == session.Player.AllianceId && string.IsNullOrEmpty(request.AllianceNamePattern) || alliance.BlockedPlayers.Contains(session.Player.Id))
                        continue;
                    if (string.IsNullOrEmpty(request.AllianceNamePattern) || alliance.Name.IndexOf(request.AllianceNamePattern, StringComparison.OrdinalIgnoreCase) >= 0)
                        response.ListAllianceCandidates.Add(world.ToMessage(alliance));
                    if (alliance.Invited.Contains(session.Player.Id))
                        response.ListAlliancesInvitation.Add(new AllianceInvitation { AllianceId = alliance.Id, PlayerId = session.Player.Id });
                    if (alliance.Applicants.Contains(session.Player.Id))
                        response.ListAlliancesApplication.Add(new AllianceInvitation { AllianceId = alliance.Id, PlayerId = session.Player.Id });
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<GetAllianceRequest>((int)Id.NETWORK_RPC_GET_ALLIANCE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn() : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId) : null;
                return error != null
                    ? Reply.Fail(new GetAllianceResponse { Error = error }.ToBytes())
                    : Reply.Ok(new GetAllianceResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<GetAllianceMembersRequest>((int)Id.NETWORK_RPC_GET_ALLIANCE_MEMBERS, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn() : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId) : null;
                if (error != null)
                    return Reply.Fail(new GetAllianceMembersResponse { Error = error }.ToBytes());

                List<AllianceMember> members = new List<AllianceMember>();
                foreach (long id in alliance.Members)
                    members.Add(world.ToMember(world.Find(id)));
                return Reply.Ok(new GetAllianceMembersResponse { AllianceMembers = members }.ToBytes());
            });

            server.On<ChangeAllianceMemberRankRequest>((int)Id.NETWORK_RPC_CHANGE_ALLIANCE_MEMBER_RANK, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                PlayerState member = world.Find(request.PlayerId);
                // Only a higher rank moves a lower one, and never up to or above its own rank.
                ErrorMessage error = MemberError(session, alliance)
                    ?? (member == null || member.AllianceId != alliance.Id ? AccountHandlers.Refused("Not a member")
                        : World.RankValue(request.NewRankWodId) < 0 ? AccountHandlers.Refused("No rank " + request.NewRankWodId)
                        : World.RankValue(member.AllianceRankWodId) >= World.RankValue(session.Player.AllianceRankWodId) ||
                          World.RankValue(request.NewRankWodId) >= World.RankValue(session.Player.AllianceRankWodId) ? AccountHandlers.Refused("Rank too low")
                        : null);
                if (error != null)
                    return Reply.Fail(new ChangeAllianceMemberRankResponse { Error = error }.ToBytes());

                member.AllianceRankWodId = request.NewRankWodId;
                Notify(server, alliance, new AllianceUpdateNotice { UpdatedMember = world.ToMember(member) }, session.Player);
                return Reply.Ok(new ChangeAllianceMemberRankResponse { UpdatedMember = world.ToMember(member) }.ToBytes());
            });

            server.On<TransferAllianceLeaderRequest>((int)Id.NETWORK_RPC_TRANSFER_ALLIANCE_LEADER, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                PlayerState member = world.Find(request.NewAllianceLeaderId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId != session.Player.Id ? AccountHandlers.Refused("Only the leader hands over the lead")
                        : member == null || member.AllianceId != alliance.Id || member == session.Player ? AccountHandlers.Refused("Not another member")
                        : null);
                if (error != null)
                    return Reply.Fail(new TransferAllianceLeaderResponse { Error = error }.ToBytes());

                // The old leader takes the rank below the leader's.
                session.Player.AllianceRankWodId = World.AllianceRanks[World.AllianceRanks.Length - 2];
                member.AllianceRankWodId = World.LeaderRank;
                alliance.LeaderId = member.Id;
                Notify(server, alliance, new AllianceUpdateNotice { OldAllianceLeader = world.ToMember(session.Player), UpdatedAlliance = world.ToMessage(alliance) }, session.Player);
                return Reply.Ok(new TransferAllianceLeaderResponse
                {
                    Alliance = world.ToMessage(alliance),
                    OldLeader = world.ToMember(session.Player)
                }.ToBytes());
            });

            server.On<KickAllianceMembersRequest>((int)Id.NETWORK_RPC_KICK_ALLIANCE_MEMBERS, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                List<PlayerState> kicked = new List<PlayerState>();
                if (error == null)
                {
                    foreach (long id in request.PlayerToKickIds ?? new List<long>())
                    {
                        PlayerState member = world.Find(id);
                        if (member == null || member.AllianceId != alliance.Id)
                            error = AccountHandlers.Refused("Not a member: " + id);
                        else if (World.RankValue(member.AllianceRankWodId) >= World.RankValue(session.Player.AllianceRankWodId))
                            error = AccountHandlers.Refused("Rank too low to kick " + id);
                        else
                            kicked.Add(member);
                    }
                }
                if (error != null)
                    return Reply.Fail(new KickAllianceMembersResponse { Error = error }.ToBytes());

                List<ProtoPlayer> players = new List<ProtoPlayer>();
                foreach (PlayerState member in kicked)
                {
                    world.RemoveMember(alliance, member);
                    players.Add(world.ToMessage(member));
                    Notify(server, alliance, new AllianceUpdateNotice { MemberKicked = world.ToMessage(member) }, session.Player);
                }
                return Reply.Ok(new KickAllianceMembersResponse { Alliance = world.ToMessage(alliance), MembersKicked = players }.ToBytes());
            });

            server.On<LeaveAllianceRequest>((int)Id.NETWORK_RPC_LEAVE_ALLIANCE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId == session.Player.Id && alliance.Members.Count > 1 ? AccountHandlers.Refused("The leader hands over the lead before leaving") : null);
                if (error != null)
                    return Reply.Fail(new LeaveAllianceResponse { Error = error }.ToBytes());

                // The last member leaving ends the alliance.
                if (alliance.Members.Count == 1)
                    world.Disband(alliance);
                else
                    Leave(server, alliance, session.Player);
                return Reply.Ok(new LeaveAllianceResponse { CurrentPlayer = world.ToMessage(session.Player) }.ToBytes());
            });

            server.On<DisbandAllianceRequest>((int)Id.NETWORK_RPC_DISBAND_ALLIANCE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId != session.Player.Id ? AccountHandlers.Refused("Only the leader disbands the alliance") : null);
                if (error != null)
                    return Reply.Fail(new DisbandAllianceResponse { Error = error }.ToBytes());

                Notify(server, alliance, new AllianceUpdateNotice { DisbandedAllianceId = alliance.Id }, session.Player);
                world.Disband(alliance);
                return Reply.Ok(new DisbandAllianceResponse { Player = world.ToMessage(session.Player) }.ToBytes());
            });

            server.On<GetAllianceHelpRequest>((int)Id.NETWORK_RPC_GET_ALLIANCE_HELP, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                if (error != null)
                    return Reply.Fail(new GetAllianceHelpResponse { Error = error }.ToBytes());

                return Reply.Ok(new GetAllianceHelpResponse
                {
                    Helps = HelpsFor(world, alliance, session.Player),
                    DailyFundsloyaltyHelpBar = HelpBar(session.Player)
                }.ToBytes());
            });

            server.On<SeekForAllianceHelpRequest>((int)Id.NETWORK_RPC_SEEK_FOR_ALLIANCE_HELP, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                PlayerState.TimedTask task = null;
                if (error == null)
                {
                    DateTime now = DateTime.UtcNow;
                    task = session.Player.BuildingTasks.Find(t => t.Id == request.TaskId) ?? session.Player.ResearchTasks.Find(t => t.Id == request.TaskId);
                    error = task == null || task.End <= now ? AccountHandlers.Refused("No running task " + request.TaskId)
                        : alliance.Helps.Exists(help => help.Task == task) ? AccountHandlers.Refused("Help already asked for task " + request.TaskId)
                        : null;
                }
                if (error != null)
                    return Reply.Fail(new SeekForAllianceHelpResponse { Error = error }.ToBytes());

                HelpRequest asked = new HelpRequest { MemberId = session.Player.Id, Task = task, IsResearch = session.Player.ResearchTasks.Contains(task) };
                alliance.Helps.Add(asked);
                task.HelpAsked = true;
                // The other members are told of the request.
                Notify(server, alliance, new AllianceUpdateNotice { SingleAllianceHelpUpdate = HelpOf(world, asked, DateTime.UtcNow), HasAllianceHelpData = true }, session.Player);
                return Reply.Ok(new SeekForAllianceHelpResponse
                {
                    Helps = HelpsFor(world, alliance, session.Player),
                    DailyFundsloyaltyHelpBar = HelpBar(session.Player)
                }.ToBytes());
            });

            server.On<HelpAllianceMembersRequest>((int)Id.NETWORK_RPC_HELP_ALLIANCE_MEMBERS, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance)
                    ?? (request.TaskId == null || request.TaskId.Count == 0 ? AccountHandlers.Refused("No task to help") : null);
                if (error != null)
                    return Reply.Fail(new HelpAllianceMembersResponse { Error = error }.ToBytes());

                // Each help takes HelpSeconds off a member's running task, once per helper and up to
                // the task's limit; the first task that can take no help is told back as failed.
                DateTime now = DateTime.UtcNow;
                PlayerState player = session.Player;
                HelpAllianceMembersResponse response = new HelpAllianceMembersResponse();
                foreach (long taskId in request.TaskId)
                {
                    HelpRequest help = alliance.Helps.Find(h => h.Task.Id == taskId && h.MemberId != player.Id);
                    FailReason? failed = help == null || help.Task.End <= now ? FailReason.TASK_FINISHED
                        : help.Helpers.Count >= MaxHelpsPerTask || help.Helpers.Contains(player.Id) ? FailReason.HELP_LIMIT_REACHED
                        : null;
                    if (failed != null)
                    {
                        if (response.TaskFailed == null)
                            response.TaskFailed = new HelpFailed { TaskId = taskId, FailReason = failed.Value };
                        continue;
                    }
                    help.Helpers.Add(player.Id);
                    help.Task.End = help.Task.End.AddSeconds(-HelpSeconds);
                    // The asker (its task's new end) and the members yet to help (the help bar) are told.
                    if (help.Task.End > now)
                    {
                        byte[] update = new AllianceUpdateNotice { SingleAllianceHelpUpdate = HelpOf(world, help, now), HasAllianceHelpData = true }.ToBytes();
                        foreach (long id in alliance.Members)
                            if (!help.Helpers.Contains(id))
                                server.PushTo(world.Find(id), AllianceUpdateNoticeId, update);
                    }
                    if (player.HelpDay != now.Date)
                    {
                        player.HelpDay = now.Date;
                        player.HelpGiven = 0;
                    }
                    player.HelpGiven++;
                    if (player.HelpGiven % HelpsPerRewardStep == 0 && player.HelpGiven <= MaxDailyHelp)
                    {
                        player.Stats[LoyaltyPointsStatId] = player.StatValue(LoyaltyPointsStatId) + LoyaltyPerRewardStep;
                        alliance.Funds += FundsPerRewardStep;
                    }
                }
                alliance.Helps.RemoveAll(h => h.Task.End <= now || h.Helpers.Count >= MaxHelpsPerTask);
                response.NewHelpsListVersion = HelpsFor(world, alliance, player);
                response.DailyFundsloyaltyHelpBar = HelpBar(player);
                response.StatList = AllianceStats(alliance, player);
                return Reply.Ok(response.ToBytes());
            });

            server.On<ChangeAllianceDescriptionRequest>((int)GooglePlayServicesAllianceGeneralHandlingMessageCode.ALLIANCEGENERAL_MSGID_CHANGE_ALLIANCE_DESCRIPTION_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                if (error != null)
                    return Reply.Fail(new ChangeAllianceDescriptionResponse { Error = error }.ToBytes());

                alliance.Description = request.NewDescription;
                Notify(server, alliance, new AllianceUpdateNotice { UpdatedAlliance = world.ToMessage(alliance) }, session.Player);
                return Reply.Ok(new ChangeAllianceDescriptionResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<ChangeAllianceHeadlineRequest>((int)GooglePlayServicesAllianceGeneralHandlingMessageCode.ALLIANCEGENERAL_MSGID_CHANGE_ALLIANCE_HEADLINE_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                if (error != null)
                    return Reply.Fail(new ChangeAllianceHeadlineResponse { Error = error }.ToBytes());

                alliance.Headline = request.NewHeadline;
                Notify(server, alliance, new AllianceUpdateNotice { UpdatedAlliance = world.ToMessage(alliance) }, session.Player);
                return Reply.Ok(new ChangeAllianceHeadlineResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<ChangeAllianceLanguageRequest>((int)Id.NETWORK_RPC_CHANGE_ALLIANCE_LANGUAGE, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                if (error != null)
                    return Reply.Fail(new ChangeAllianceLanguageResponse { Error = error }.ToBytes());

                alliance.LanguageWodId = request.NewLanguageWodId;
                Notify(server, alliance, new AllianceUpdateNotice { UpdatedAlliance = world.ToMessage(alliance) }, session.Player);
                return Reply.Ok(new ChangeAllianceLanguageResponse { Alliance = world.ToMessage(alliance) }.ToBytes());
            });

            server.On<ChangeAllianceSymbolRequest>((int)Id.NETWORK_RPC_CHANGE_ALLIANCE_SYMBOL, (session, request) =>
            {
                // A new symbol takes one symbol-change consumable, bought first when asked.
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                List<int> changedStats = new List<int>();
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                string refusal = error == null ? InventoryHandlers.TakeOrBuy(world, session.Player, request.ConsumableWodId, ConsumableType.ChangeAllianceSymbol, request.PurchaseAndUse, changedStats) : null;
                if (error != null || refusal != null)
                    return Reply.Fail(new ChangeAllianceSymbolResponse { Error = error ?? AccountHandlers.Refused(refusal) }.ToBytes());

                alliance.SymbolWodId = request.NewSymbolWodId;
                return Reply.Ok(new ChangeAllianceSymbolResponse
                {
                    Alliance = world.ToMessage(alliance),
                    RemainingConsumable = session.Player.ConsumableList(),
                    StatList = session.Player.StatList(changedStats)
                }.ToBytes());
            });

            server.On<BlockUnblockAllianceRequest>((int)Id.NETWORK_RPC_BLOCK_UNBLOCK_ALLIANCES, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                foreach (BlockUnblockAllianceParameters target in request.TargetAlliances ?? new List<BlockUnblockAllianceParameters>())
                    error = error ?? (world.FindAlliance(target.TargetAllianceId) == null || target.TargetAllianceId == alliance.Id ? AccountHandlers.Refused("No other alliance " + target.TargetAllianceId) : null);
                if (error != null)
                    return Reply.Fail(new BlockUnblockAllianceResponse { Error = error }.ToBytes());

                foreach (BlockUnblockAllianceParameters target in request.TargetAlliances ?? new List<BlockUnblockAllianceParameters>())
                {
                    alliance.BlockedAlliances.Remove(target.TargetAllianceId);
                    if (target.ShouldBlockAlliance == AllianceBlockAlliance.Block)
                        alliance.BlockedAlliances.Add(target.TargetAllianceId);
                }
                return Reply.Ok(new BlockUnblockAllianceResponse { BlockedAlliances = BlockedAlliances(world, alliance) }.ToBytes());
            });

            server.On<GetBlockedAlliancesRequest>((int)Id.AllianceGetBlockedAlliancesRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                return error != null
                    ? Reply.Fail(new GetBlockedAlliancesResponse { Error = error }.ToBytes())
                    : Reply.Ok(new GetBlockedAlliancesResponse { BlockedAlliances = BlockedAlliances(world, alliance) }.ToBytes());
            });

            server.On<BlockUnblockPlayerRequest>((int)Id.NETWORK_RPC_BLOCK_UNBLOCK_PLAYERS, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance) ?? OfficerError(session.Player, alliance);
                foreach (BlockUnblockPlayerParameters target in request.TargetPlayers ?? new List<BlockUnblockPlayerParameters>())
                {
                    PlayerState player = world.Find(target.TargetPlayerId);
                    error = error ?? (player == null || player.AllianceId == alliance.Id ? AccountHandlers.Refused("No outside player " + target.TargetPlayerId) : null);
                }
                if (error != null)
                    return Reply.Fail(new BlockUnblockPlayerResponse { Error = error }.ToBytes());

                // A blocked player's application and invitation end.
                foreach (BlockUnblockPlayerParameters target in request.TargetPlayers ?? new List<BlockUnblockPlayerParameters>())
                {
                    alliance.BlockedPlayers.Remove(target.TargetPlayerId);
                    if (target.ShouldBlockPlayer != AllianceBlockPlayer.TargetShouldBeBlocked)
                        continue;
                    alliance.BlockedPlayers.Add(target.TargetPlayerId);
                    alliance.Applicants.Remove(target.TargetPlayerId);
                    alliance.Invited.Remove(target.TargetPlayerId);
                }
                return Reply.Ok(new BlockUnblockPlayerResponse { BlockedPlayers = BlockedPlayers(world, alliance) }.ToBytes());
            });

            server.On<GetBlockedPlayersRequest>((int)Id.AllianceGetBlockedPlayersRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                return error != null
                    ? Reply.Fail(new GetBlockedPlayersResponse { Error = error }.ToBytes())
                    : Reply.Ok(new GetBlockedPlayersResponse { BlockedPlayers = BlockedPlayers(world, alliance) }.ToBytes());
            });

            // Without a name: the alliance's applicants and invited players; with one: the players
            // whose name holds it. Each with its standing toward the alliance.
            server.On<FindPlayersToJoinAllianceRequest>((int)Id.AllianceFindPlayersToJoinAllianceRequest, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = MemberError(session, alliance);
                if (error != null)
                    return Reply.Fail(new FindPlayersToJoinAllianceResponse { Error = error }.ToBytes());

                FindPlayersToJoinAllianceResponse response = new FindPlayersToJoinAllianceResponse { Players = new List<PlayerWithMight>(), Candidates = new List<AlliancePlayerCandidate>() };
                foreach (PlayerState player in world.FindPlayers(request.PlayerNamePattern, alliance))
                {
                    response.Players.Add(new PlayerWithMight { Player = world.ToMessage(player) });
                    response.Candidates.Add(new AlliancePlayerCandidate
                    {
                        PlayerId = player.Id,
                        CandidateAction = alliance.Applicants.Contains(player.Id) ? AlliancePlayerCandidateState.ApplicationPending
                            : alliance.Invited.Contains(player.Id) ? AlliancePlayerCandidateState.InvitationPending
                            : AlliancePlayerCandidateState.ReadyForInvite
                    });
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<SendAllianceInviteRequest>((int)Id.AllianceSendAllianceInviteRequest, (session, request) =>
            {
                List<AllianceInvitation> invitations = request.InvitationParameters ?? new List<AllianceInvitation>();
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn()
                    : invitations.Count == 0 ? AccountHandlers.Refused("Nobody to invite")
                    : null;
                foreach (AllianceInvitation invitation in invitations)
                {
                    AllianceState alliance = world.FindAlliance(invitation.AllianceId);
                    PlayerState invited = world.Find(invitation.PlayerId);
                    error = error ?? MemberError(session, alliance) ?? OfficerError(session.Player, alliance)
                        ?? (invited == null || invited.AllianceId > 0 ? AccountHandlers.Refused("Player " + invitation.PlayerId + " cannot be invited") : null);
                }
                if (error != null)
                    return Reply.Fail(new SendAllianceInviteResponse { Error = error }.ToBytes());

                List<AlliancePlayerCandidate> invitedPlayers = new List<AlliancePlayerCandidate>();
                foreach (AllianceInvitation invitation in invitations)
                {
                    Invite(server, world.FindAlliance(invitation.AllianceId), world.Find(invitation.PlayerId));
                    invitedPlayers.Add(new AlliancePlayerCandidate { PlayerId = invitation.PlayerId, CandidateAction = AlliancePlayerCandidateState.InvitationPending });
                }
                return Reply.Ok(new SendAllianceInviteResponse { PlayersInvited = invitedPlayers }.ToBytes());
            });
            // The rally warning (the alliance screen's march banner): the soonest-ending enemy rally
            // on a member of the player's alliance, with its leader and target; none when no such
            // rally runs.
            server.On<GetAllianceRallyWarningRequest>((int)GameCommands.GetAllianceRallyWarning, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new GetAllianceRallyWarningResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                GetAllianceRallyWarningResponse response = new GetAllianceRallyWarningResponse { Players = new List<ProtoPlayer>(), Alliances = new List<ProtoAlliance>() };
                World.ServerMarch warning = null;
                foreach (World.ServerMarch march in world.Marches.Values)
                {
                    PlayerState target = world.Find(march.March.TargetPlayerId);
                    if (march.March.MarchData.Type == MarchType.Rally && session.Player.AllianceId > 0 && target != null && target.AllianceId == session.Player.AllianceId
                        && march.Owner.AllianceId != session.Player.AllianceId && (warning == null || RemainingSeconds(march) < RemainingSeconds(warning)))
                        warning = march;
                }
                if (warning != null)
                {
                    response.March = warning.March;
                    response.Players.Add(world.ToMessage(warning.Owner));
                    response.Players.Add(world.ToMessage(world.Find(warning.March.TargetPlayerId)));
                    if (warning.Owner.AllianceId > 0)
                        response.Alliances.Add(world.ToMessage(world.FindAlliance(warning.Owner.AllianceId)));
                }
                return Reply.Ok(response.ToBytes());
            });

            // A new name and tag (either may stay) take one rename consumable, bought first when
            // asked; a name or tag another alliance holds is refused; the members hear of it.
            server.On<ChangeAllianceNameTagRequest>((int)Id.NETWORK_RPC_CHANGE_ALLIANCE_NAME_TAG, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                List<int> changedStats = new List<int>();
                ErrorMessage error = MemberError(session, alliance)
                    ?? (alliance.LeaderId != session.Player.Id ? AccountHandlers.Refused("Only the leader renames the alliance")
                        : world.AllianceNameTaken(request.Name == alliance.Name ? null : request.Name, request.Tag == alliance.Tag ? null : request.Tag)
                            ? AccountHandlers.Error(ErrorCodes.JoinAllianceInvalidName, "Name or tag taken")
                        : null);
                string refusal = error == null ? InventoryHandlers.TakeOrBuy(world, session.Player, request.ConsumableWodId, ConsumableType.RenameAlliance, request.PurchaseAndUse, changedStats) : null;
                if (error != null || refusal != null)
                    return Reply.Fail(new ChangeAllianceNameTagResponse { Error = error ?? AccountHandlers.Refused(refusal) }.ToBytes());

                alliance.Name = request.Name ?? alliance.Name;
                alliance.Tag = request.Tag ?? alliance.Tag;
                Notify(server, alliance, new AllianceUpdateNotice { UpdatedAlliance = world.ToMessage(alliance) }, session.Player);
                return Reply.Ok(new ChangeAllianceNameTagResponse
                {
                    Alliance = world.ToMessage(alliance),
                    RemainingConsumable = session.Player.ConsumableList(),
                    StatList = session.Player.StatList(changedStats)
                }.ToBytes());
            });

            // An alliance's profile (its statistics screen): the alliance, its funds and its
            // members by might, the mightiest first.
            server.On<AllianceProfileQueryRequest>((int)GooglePlayServicesWorldQueryHandlingMessageCode.WORLD_QUERY_MSGID_ALLIANCE_PROFILE_REQ, (session, request) =>
            {
                AllianceState alliance = world.FindAlliance(request.AllianceId);
                ErrorMessage error = session.Player == null ? AccountHandlers.NotLoggedIn() : alliance == null ? AccountHandlers.Refused("No alliance " + request.AllianceId) : null;
                if (error != null)
                    return Reply.Fail(new AllianceProfileQueryResponse { Error = error }.ToBytes());

                List<AllianceMightRanking> ranking = alliance.Members.ConvertAll(id => new AllianceMightRanking { PlayerId = id, PlayerName = world.Find(id).Name, MightPoints = (long)UnitsHandlers.Might(world, world.Find(id)).CurrentValue });
                ranking.Sort((a, b) => b.MightPoints.CompareTo(a.MightPoints));
                return Reply.Ok(new AllianceProfileQueryResponse
                {
                    Alliance = world.ToMessage(alliance),
                    ProfileStats = new List<Stat> { new Stat { StatId = AllianceFundStatId, CurrentValue = alliance.Funds } },
                    MightLeaderboardEntries = ranking
                }.ToBytes());
            });
        }

        /// <summary>
        /// The alliance's open helps as a member sees them: its own requests and the other members' tasks it has not helped yet.
        /// </summary>
        public static List<AllianceHelp> HelpsFor(World world, AllianceState alliance, PlayerState player)
        {
            DateTime now = DateTime.UtcNow;
            List<AllianceHelp> helps = new List<AllianceHelp>();
            foreach (HelpRequest help in alliance.Helps)
            {
                if (!help.Helpers.Contains(player.Id) && help.Task.End > now)
                    helps.Add(HelpOf(world, help, now));
            }
            return helps;
        }

        /// <summary>
        /// One member's request as the members see it: its task and its help bar.
        /// </summary>
        private static AllianceHelp HelpOf(World world, HelpRequest help, DateTime now)
        {
            TaskDuration duration = new TaskDuration { SecondsDuration = (int)(help.Task.End - help.Task.Start).TotalSeconds, SecondsUntilEnd = help.Task.SecondsUntilEnd(now) };
            return new AllianceHelp
            {
                AllianceMemberId = help.MemberId,
                AllianceMemberName = world.Find(help.MemberId).Name,
                BuildingTask = help.IsResearch ? null : new Com.Elroria.Millennium.Protobuf.Building.BuildingTask { Id = help.Task.Id, SlotId = help.Task.SlotId, TaskDuration = duration, CanRequestHelp = false },
                ResearchTask = help.IsResearch ? new Com.Elroria.Millennium.Protobuf.Research.ResearchTask { Id = help.Task.Id, CharacteristicWodId = help.Task.Target.CharacteristicId, LevelWodId = help.Task.Target.Id, TaskDuration = duration } : null,
                HelpBar = new HelpBar { ReceivedHelp = help.Helpers.Count, MaximumNumberOfHelp = MaxHelpsPerTask, AllianceHelpers = new List<long>(help.Helpers) }
            };
        }

        /// <summary>
        /// The member's alliance stats: the alliance's funds and its own loyalty points (the stat
        /// ids of the client's MillenniumStatsSystem settings).
        /// </summary>
        public static List<Stat> AllianceStats(AllianceState alliance, PlayerState player)
        {
            return new List<Stat>
            {
                new Stat { StatId = AllianceFundStatId, CurrentValue = alliance.Funds },
                new Stat { StatId = LoyaltyPointsStatId, CurrentValue = player.StatValue(LoyaltyPointsStatId) }
            };
        }

        public static List<Quantity> StoreItems(AllianceState alliance)
        {
            List<Quantity> items = new List<Quantity>();
            foreach (KeyValuePair<int, long> item in alliance.Store)
                items.Add(new Quantity { WodId = item.Key, Amount = item.Value });
            return items;
        }

        public static List<WishedItem> WishedItems(AllianceState alliance)
        {
            List<WishedItem> items = new List<WishedItem>();
            foreach (KeyValuePair<int, List<long>> wish in alliance.Wishes)
                items.Add(new WishedItem { ItemWodId = wish.Key, MemberIdsWishedItem = new List<long>(wish.Value) });
            return items;
        }

        private static List<ProtoAlliance> BlockedAlliances(World world, AllianceState alliance)
        {
            List<ProtoAlliance> blocked = new List<ProtoAlliance>();
            foreach (long id in alliance.BlockedAlliances)
                if (world.FindAlliance(id) != null)
                    blocked.Add(world.ToMessage(world.FindAlliance(id)));
            return blocked;
        }

        private static List<PlayerWithMight> BlockedPlayers(World world, AllianceState alliance)
        {
            return alliance.BlockedPlayers.ConvertAll(id => new PlayerWithMight { Player = world.ToMessage(world.Find(id)) });
        }

        public static DailyAllianceHelpBar HelpBar(PlayerState player)
        {
            DateTime now = DateTime.UtcNow;
            return new DailyAllianceHelpBar
            {
                GivenHelpAmount = player.HelpDay == now.Date ? player.HelpGiven : 0,
                MaxHelpThreshold = MaxDailyHelp,
                SecondsUntilReset = (long)(now.Date.AddDays(1) - now).TotalSeconds
            };
        }

        /// <summary>
        /// Null when the session's player is a member of the alliance.
        /// </summary>
        private static ErrorMessage MemberError(Session session, AllianceState alliance)
        {
            if (session.Player == null)
                return AccountHandlers.NotLoggedIn();
            return alliance == null || session.Player.AllianceId != alliance.Id ? AccountHandlers.Refused("Not a member of this alliance") : null;
        }

        /// <summary>
        /// Recruitment is decided by the members above the lowest rank.
        /// </summary>
        private static ErrorMessage OfficerError(PlayerState player, AllianceState alliance)
        {
            return player.AllianceId != alliance.Id || player.AllianceRankWodId == World.LowestRank ? AccountHandlers.Refused("Rank too low") : null;
        }
    }
}
