// Stand-in for the game's server: quests, daily missions, the vault, scheduled events and their
// rankings, the MTF season and the player profile, answered from the player's state and the
// world's QuestRules.
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Account;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Events;
using Com.Elroria.Millennium.Protobuf.Missions;
using Com.Elroria.Millennium.Protobuf.Mtf;
using Com.Elroria.Millennium.Protobuf.Player;
using Com.Elroria.Millennium.Protobuf.Quests;
using Com.Elroria.Millennium.Protobuf.Reward;
using Com.Elroria.Millennium.Protobuf.Vault;
using Com.Elroria.Millennium.Protobuf.Worldmap;

namespace GameServer
{
    public static class QuestHandlers
    {
        public const int QuestUpdateNoticeId = 15;
        public const int OneTimeRewardNoticeId = 172;


        public static void Register(Server server)
        {
            QuestRules rules = server.World.QuestRules;

            // Quests.
            server.On<QuestQueryRequest>((int)GameCommands.QuestQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new QuestQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartQuests(player, rules);
                UpdateProgress(player, rules);
                return Reply.Ok(new QuestQueryResponse
                {
                    BaseQuestList = BaseQuestList(player.BaseQuests),
                    DailyQuestList = DailyQuestList(player.DailyQuests, rules),
                    DailyQuestsSecondsRemaining = SecondsUntil(player.DailyQuestsResetAt),
                    LootboxAvailable = LootboxAvailable(player, rules)
                }.ToBytes());
            });

            server.On<FinishQuestRequest>((int)GameCommands.FinishQuest, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new FinishQuestResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartQuests(player, rules);
                UpdateProgress(player, rules);
                PlayerState.QuestState quest = Find(player.BaseQuests, request.QuestWodId) ?? Find(player.DailyQuests, request.QuestWodId);
                QuestRules.Quest rule = rules.FindQuest(request.QuestWodId);
                if (quest == null || rule == null || quest.Collected)
                    return Reply.Fail(new FinishQuestResponse { Error = AccountHandlers.Refused("No such quest") }.ToBytes());
                if (quest.Progress < rule.Amount)
                    return Reply.Fail(new FinishQuestResponse { Error = AccountHandlers.Refused("Quest not finished") }.ToBytes());

                if (player.BaseQuests.Remove(quest) && rule.NextWodId != 0)
                    player.BaseQuests.Add(new PlayerState.QuestState { WodId = rule.NextWodId });
                else
                    quest.Collected = true;
                List<Stat> changed = AddStat(player, rule.RewardStatId, rule.RewardAmount);
                // The next level is heard once the client has taken the claimed quest out of its lists.
                session.AfterReply = () => PushQuestUpdates(session, player, rules);
                return Reply.Ok(new FinishQuestResponse { FinishedQuestWodId = rule.WodId, StatList = changed }.ToBytes());
            });

            server.On<CompleteQuestCheatRequest>((int)GameCommands.CompleteQuestCheat, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new CompleteQuestCheatResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartQuests(player, rules);
                PlayerState.QuestState quest = Find(player.BaseQuests, request.QuestWodId) ?? Find(player.DailyQuests, request.QuestWodId);
                QuestRules.Quest rule = rules.FindQuest(request.QuestWodId);
                if (quest == null || rule == null)
                    return Reply.Fail(new CompleteQuestCheatResponse { Error = AccountHandlers.Refused("No such quest") }.ToBytes());

                quest.Progress = rule.Amount;
                PushQuestUpdates(session, player, rules);
                return Reply.Ok(new CompleteQuestCheatResponse { FinishedQuestWodId = rule.WodId }.ToBytes());
            });

            server.On<CollectDailyQuestLootboxRequest>((int)GameCommands.CollectDailyQuestLootbox, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new CollectDailyQuestLootboxResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartQuests(player, rules);
                UpdateProgress(player, rules);
                if (!LootboxAvailable(player, rules))
                    return Reply.Fail(new CollectDailyQuestLootboxResponse { Error = AccountHandlers.Refused("Daily quests not all collected") }.ToBytes());

                player.DailyLootboxCollected = true;
                return Reply.Ok(new CollectDailyQuestLootboxResponse
                {
                    ChangedStat = AddStat(player, rules.DailyLootboxRewardStatId, rules.DailyLootboxRewardAmount),
                    CurrentInventory = player.ConsumableList(),
                    Reward = new List<Quantity> { new Quantity { WodId = rules.DailyLootboxRewardStatId, Amount = (long)rules.DailyLootboxRewardAmount } }
                }.ToBytes());
            });

            // Daily missions: started, finished when their time has run, then collected.
            server.On<MissionsQueryRequest>((int)GameCommands.MissionsQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new MissionsQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartMissions(player, rules);
                List<MissionData> missions = new List<MissionData>();
                foreach (PlayerState.MissionState mission in player.DailyMissions)
                    if (request.Type == MissionType.None || mission.Rule.Type == request.Type)
                        missions.Add(Mission(mission));
                return Reply.Ok(new MissionsQueryResponse
                {
                    Type = request.Type,
                    MissionList = missions,
                    SecondsUntilRefresh = (int)SecondsUntil(player.DailyMissionsRefreshAt)
                }.ToBytes());
            });

            server.On<OpenMissionsQueryRequest>((int)GameCommands.OpenMissionsQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new OpenMissionsQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartMissions(player, rules);
                return Reply.Ok(new OpenMissionsQueryResponse
                {
                    SecondsUntilRefresh = (int)SecondsUntil(player.DailyMissionsRefreshAt),
                    OpenDailyMissions = player.DailyMissions.FindAll(mission => mission.Rule.Type == MissionType.Daily && mission.FinishesAt == null).Count,
                    FinishedDailyMissions = player.DailyMissions.FindAll(mission => mission.Rule.Type == MissionType.Daily && mission.FinishesAt <= DateTime.UtcNow).Count,
                    OpenAllianceMissions = player.DailyMissions.FindAll(mission => mission.Rule.Type == MissionType.Alliance && mission.FinishesAt == null).Count,
                    FinishedAllianceMissions = player.DailyMissions.FindAll(mission => mission.Rule.Type == MissionType.Alliance && mission.FinishesAt <= DateTime.UtcNow).Count
                }.ToBytes());
            });

            server.On<StartMissionQueryRequest>((int)GameCommands.StartMissionQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new StartMissionQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartMissions(player, rules);
                PlayerState.MissionState mission = FindMission(player, request.Id);
                if (mission == null || mission.FinishesAt != null)
                    return Reply.Fail(new StartMissionQueryResponse { Error = AccountHandlers.Refused("Mission not open") }.ToBytes());
                foreach (PlayerState.MissionState other in player.DailyMissions)
                    if (other.Rule.Type == mission.Rule.Type && other.FinishesAt > DateTime.UtcNow)
                        return Reply.Fail(new StartMissionQueryResponse { Error = AccountHandlers.Refused("Another mission is running") }.ToBytes());

                mission.FinishesAt = DateTime.UtcNow.AddSeconds(mission.Rule.Seconds);
                return Reply.Ok(new StartMissionQueryResponse { Mission = Mission(mission) }.ToBytes());
            });

            server.On<MissionTimeSkipRequest>((int)GameCommands.MissionTimeSkip, (session, request) =>
            {
                // A running mission is shortened by held (or bought) time skips, or finished at
                // once for the hard currency the time left costs.
                PlayerState player = session.Player;
                PlayerState.MissionState mission = player != null ? FindMission(player, request.Id) : null;
                DateTime now = DateTime.UtcNow;
                List<int> changedStats = new List<int>();
                string refusal = player == null ? "Not logged in"
                    : mission == null || mission.FinishesAt == null || mission.FinishesAt <= now ? "Mission not running"
                    : request.UseHardCurrency ? null
                    : InventoryHandlers.SkipTime(server.World, player, request.ConsumablesToUse, request.PurchaseAndUse, changedStats, out long skipped) ?? Skip(mission, skipped);
                if (refusal == null && request.UseHardCurrency)
                {
                    double cost = server.World.PriceOfTime((mission.FinishesAt.Value - now).TotalSeconds);
                    refusal = player.StatValue(rules.HardCurrencyStatId) < cost ? "Not enough hard currency" : null;
                    if (refusal == null)
                    {
                        AddStat(player, rules.HardCurrencyStatId, -cost);
                        changedStats.Add(rules.HardCurrencyStatId);
                        mission.FinishesAt = now;
                    }
                }
                if (refusal != null)
                    return Reply.Fail(new MissionTimeSkipResponse { Error = player == null ? AccountHandlers.NotLoggedIn() : AccountHandlers.Refused(refusal) }.ToBytes());

                return Reply.Ok(new MissionTimeSkipResponse
                {
                    Mission = Mission(mission),
                    StatList = player.StatList(changedStats),
                    ItemList = player.ConsumableList()
                }.ToBytes());
            });

            server.On<RefreshMissionTypeRequest>((int)GameCommands.RefreshMissionType, (session, request) =>
            {
                // The open missions are offered anew at once for a mission refresh consumable.
                PlayerState player = session.Player;
                List<int> changedStats = new List<int>();
                string refusal = player == null ? "Not logged in"
                    : InventoryHandlers.TakeOrBuy(server.World, player, request.ConsumableWodId, ConsumableType.MissionRefresh, request.PurchaseAndUse, changedStats);
                if (refusal != null)
                    return Reply.Fail(new RefreshMissionTypeResponse { Error = player == null ? AccountHandlers.NotLoggedIn() : AccountHandlers.Refused(refusal) }.ToBytes());

                player.DailyMissionsRefreshAt = DateTime.UtcNow;
                StartMissions(player, rules);
                return Reply.Ok(new RefreshMissionTypeResponse
                {
                    Type = request.Type,
                    MissionList = player.DailyMissions.ConvertAll(Mission),
                    ConsumablesList = player.ConsumableList(),
                    StatList = player.StatList(changedStats)
                }.ToBytes());
            });

            server.On<CompleteMissionRequest>((int)GameCommands.CompleteMission, (session, request) =>
            {
                // The client tells of its mission whose time has run (or was skipped): accepted for
                // the player's mission that has finished.
                PlayerState.MissionState finished = session.Player == null || session.Player.DailyMissions == null ? null
                    : FindMission(session.Player, request.Id);
                if (finished == null || finished.FinishesAt == null || finished.FinishesAt > DateTime.UtcNow)
                    return Reply.Fail(new CompleteMissionResponse { Error = session.Player == null ? AccountHandlers.NotLoggedIn() : AccountHandlers.Refused("Mission not finished") }.ToBytes());
                return Reply.Ok(new CompleteMissionResponse().ToBytes());
            });

            server.On<CollectMissionRequest>((int)GameCommands.CollectMission, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new CollectMissionResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                StartMissions(player, rules);
                PlayerState.MissionState mission = FindMission(player, request.Id);
                if (mission == null || mission.FinishesAt == null || mission.FinishesAt > DateTime.UtcNow)
                    return Reply.Fail(new CollectMissionResponse { Error = AccountHandlers.Refused("Mission not finished") }.ToBytes());

                player.DailyMissions.Remove(mission);
                return Reply.Ok(new CollectMissionResponse
                {
                    Id = mission.Id,
                    Type = mission.Rule.Type,
                    StatList = AddStat(player, mission.Rule.RewardStatId, mission.Rule.RewardAmount),
                    ConsumableInventory = new List<Quantity>()
                }.ToBytes());
            });

            // Vault: one investment at a time, of hard currency, within the level's option limits.
            server.On<VaultStartInvestmentRequest>((int)GameCommands.VaultStartInvestment, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new VaultStartInvestmentResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                QuestRules.VaultOption option = rules.FindVaultOption(player.VaultLevel, request.Option);
                string refusal = player.VaultInvestment != null ? "An investment is already running"
                    : option == null ? "Option not offered at this vault level"
                    : request.InvestmentAmount < option.MinInvestment || request.InvestmentAmount > option.MaxInvestment ? "Amount outside the option's limits"
                    : player.StatValue(rules.HardCurrencyStatId) < request.InvestmentAmount ? "Not enough hard currency"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new VaultStartInvestmentResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.VaultInvestment = new PlayerState.Investment
                {
                    Option = option.Option,
                    Amount = request.InvestmentAmount,
                    Interest = option.Interest,
                    Seconds = option.Seconds,
                    EndsAt = DateTime.UtcNow.AddSeconds(option.Seconds)
                };
                return Reply.Ok(new VaultStartInvestmentResponse
                {
                    VaultInvestment = Investment(player.VaultInvestment),
                    ChangedStat = AddStat(player, rules.HardCurrencyStatId, -request.InvestmentAmount)
                }.ToBytes());
            });

            server.On<VaultCollectInvestmentRequest>((int)GameCommands.VaultCollectInvestment, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new VaultCollectInvestmentResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (player.VaultInvestment == null || player.VaultInvestment.EndsAt > DateTime.UtcNow)
                    return Reply.Fail(new VaultCollectInvestmentResponse { Error = AccountHandlers.Refused("No finished investment") }.ToBytes());

                PlayerState.Investment investment = player.VaultInvestment;
                player.VaultInvestment = null;
                return Reply.Ok(new VaultCollectInvestmentResponse
                {
                    ChangedStat = AddStat(player, rules.HardCurrencyStatId, Math.Floor(investment.Amount * (1 + investment.Interest)))
                }.ToBytes());
            });

            server.On<VaultWithdrawInvestmentRequest>((int)GameCommands.VaultWithdrawInvestment, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new VaultWithdrawInvestmentResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (player.VaultInvestment == null || player.VaultInvestment.EndsAt <= DateTime.UtcNow)
                    return Reply.Fail(new VaultWithdrawInvestmentResponse { Error = AccountHandlers.Refused("No running investment") }.ToBytes());

                // A withdrawn investment returns the amount without interest.
                long amount = player.VaultInvestment.Amount;
                player.VaultInvestment = null;
                return Reply.Ok(new VaultWithdrawInvestmentResponse { ChangedStat = AddStat(player, rules.HardCurrencyStatId, amount) }.ToBytes());
            });

            server.On<VaultInvestmentTimeCheatRequest>(VaultInvestmentTimeCheatId, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new VaultInvestmentTimeCheatResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (player.VaultInvestment == null)
                    return Reply.Fail(new VaultInvestmentTimeCheatResponse { Error = AccountHandlers.Refused("No running investment") }.ToBytes());

                player.VaultInvestment.EndsAt = DateTime.UtcNow.AddSeconds(request.SecondsLeft);
                return Reply.Ok(new VaultInvestmentTimeCheatResponse().ToBytes());
            });

            // Scheduled events of the player's region and their rankings.
            server.On<EventsRequest>((int)GameCommands.ScheduledEventsQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new EventsResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<ScheduledEvent> events = new List<ScheduledEvent>();
                foreach (QuestRules.ScheduledEvent rule in rules.ScheduledEvents)
                {
                    if (SecondsUntil(rule.Start.AddSeconds(rule.SecondsDuration)) <= 0)
                        continue;
                    events.Add(Event(server.World, player, rule));
                }
                return Reply.Ok(new EventsResponse { Events = events }.ToBytes());
            });

            // The events button: on once the player's mining rig has the rules' level, and from then
            // on for good; the answer is the seconds since, or -1 while it is off.
            server.On<FirstSessionRequest>((int)GameCommands.ScheduledEventsFirstSessionQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new FirstSessionResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                if (player.EventButtonActivatedAt == null && MiningRigLevel(server.World, player) >= rules.EventButtonMinMiningRigLevel)
                    player.EventButtonActivatedAt = DateTime.UtcNow;
                long seconds = player.EventButtonActivatedAt == null ? -1 : (long)(DateTime.UtcNow - player.EventButtonActivatedAt.Value).TotalSeconds;
                return Reply.Ok(new FirstSessionResponse { SecondsSinceEventButtonActivation = seconds }.ToBytes());
            });

            server.On<EventHistoryRequest>((int)GameCommands.ScheduledEventHistoryQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new EventHistoryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                // The events that have ended, each with its final ranking.
                List<ScheduledEventHistory> pastEvents = new List<ScheduledEventHistory>();
                foreach (QuestRules.ScheduledEvent rule in rules.ScheduledEvents)
                {
                    if (SecondsUntil(rule.Start.AddSeconds(rule.SecondsDuration)) > 0)
                        continue;
                    ScheduledEventId id = new ScheduledEventId { Id = rule.Id, EventCharacteristicWodId = rule.CharacteristicWodId };
                    pastEvents.Add(new ScheduledEventHistory
                    {
                        Event = new ScheduledEvent
                        {
                            Id = id,
                            Timing = new ScheduledEventTiming { SecondsDuration = rule.SecondsDuration, SecondsRelativeToStart = (int)(DateTime.UtcNow - rule.Start).TotalSeconds }
                        },
                        Ranking = new ScheduledEventRanking { PlayersInRanking = Page(Ranking(server.World, rule.Id), 0, 0, other => Points(other, rule.Id)) }
                    });
                }
                return Reply.Ok(new EventHistoryResponse { PastEvents = pastEvents }.ToBytes());
            });

            server.On<EventRankingRequest>((int)GameCommands.ScheduledEventRanking, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new EventRankingResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                QuestRules.ScheduledEvent rule = null;
                foreach (QuestRules.ScheduledEvent candidate in rules.ScheduledEvents)
                    if (candidate.Id == request.Id)
                        rule = candidate;
                if (rule == null)
                    return Reply.Fail(new EventRankingResponse { Error = AccountHandlers.Refused("No such event") }.ToBytes());

                List<PlayerState> ranking = Ranking(server.World, rule.Id);
                if (request.IsAllianceMemberRanking)
                    ranking.RemoveAll(other => player.AllianceId == 0 || other.AllianceId != player.AllianceId);
                return Reply.Ok(new EventRankingResponse
                {
                    EventId = new ScheduledEventId { Id = rule.Id, EventCharacteristicWodId = rule.CharacteristicWodId },
                    Ranking = new ScheduledEventRanking { PlayersInRanking = Page(ranking, request.Offset, request.Limit, other => Points(other, rule.Id)) },
                    IsAllianceMemberRanking = request.IsAllianceMemberRanking
                }.ToBytes());
            });

            // MTF: the season running (none unless the rules name one), with the player's place and
            // its alliance's by their points.
            server.On<CurrentSeasonQueryRequest>((int)MtfProtocolMessageId.MtfCurrentSeason, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new CurrentSeasonQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                QuestRules.ScheduledEvent season = rules.MtfSeason;
                DateTime now = DateTime.UtcNow;
                if (season == null || now < season.Start || now >= season.Start.AddSeconds(season.SecondsDuration))
                    return Reply.Ok(new CurrentSeasonQueryResponse().ToBytes());

                List<PlayerState> ranking = server.World.Players();
                ranking.Sort((a, b) => b.MtfPoints.CompareTo(a.MtfPoints));
                int place = ranking.IndexOf(player);
                CurrentSeasonQueryResponse response = new CurrentSeasonQueryResponse
                {
                    Season = new Season { Id = season.Id, SecondsSinceStart = (long)(now - season.Start).TotalSeconds, SecondsDuration = season.SecondsDuration },
                    PlayerRanking = Page(ranking, place, 1, other => other.MtfPoints)[0]
                };
                // Without points the player is unranked (0), as the season's ranking leaves them out.
                if (player.MtfPoints <= 0)
                    response.PlayerRanking.Position = 0;
                AllianceState alliance = server.World.FindAlliance(player.AllianceId);
                if (alliance != null)
                {
                    Func<AllianceState, long> points = other => AlliancePoints(server.World, other);
                    long total = points(alliance);
                    // Its place among the alliances by their points; without points it is unranked (0), as their ranking leaves it out.
                    response.AllianceRanking = new RankingAlliance { TotalPoints = total, Alliance = server.World.ToMessage(alliance),
                        Position = total <= 0 ? 0 : 1 + server.World.Alliances().FindAll(other => points(other) > total).Count };
                }
                return Reply.Ok(response.ToBytes());
            });

            // MTF: the ranking of the current season (none runs unless the rules name one).
            server.On<CurrentSeasonRankingQueryRequest>((int)MtfProtocolMessageId.MtfCurrentSeasonRanking, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new CurrentSeasonRankingQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<PlayerState> ranking = server.World.Players();
                ranking.RemoveAll(other => other.MtfPoints <= 0);
                ranking.Sort((a, b) => b.MtfPoints.CompareTo(a.MtfPoints));
                return Reply.Ok(new CurrentSeasonRankingQueryResponse
                {
                    PlayersInRanking = Page(ranking, request.Offset, request.Limit, other => other.MtfPoints)
                }.ToBytes());
            });

            // MTF: the alliances of the current season by the sum of their members' points.
            server.On<CurrentSeasonRankingAllianceQueryRequest>((int)MtfProtocolMessageId.MtfCurrentSeasonRankingAlliance, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new CurrentSeasonRankingAllianceQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                Func<AllianceState, long> points = alliance => AlliancePoints(server.World, alliance);
                List<AllianceState> ranking = server.World.Alliances();
                ranking.RemoveAll(alliance => points(alliance) <= 0);
                ranking.Sort((a, b) => points(b).CompareTo(points(a)));
                List<RankingAlliance> page = new List<RankingAlliance>();
                for (int index = Math.Max(0, request.Offset); index < ranking.Count && (request.Limit <= 0 || page.Count < request.Limit); index++)
                    page.Add(new RankingAlliance { Position = index + 1, TotalPoints = points(ranking[index]), Alliance = server.World.ToMessage(ranking[index]) });
                return Reply.Ok(new CurrentSeasonRankingAllianceQueryResponse { AlliancesInRanking = page }.ToBytes());
            });

            // The scheduled events that have ended are closed each second.
            server.EachSecond += () => EndEvents(server);

            // MTF: at a season's end its players with points, and their alliances' members, get the
            // rewards of their places (notices 117 and 166); the next season starts from no points.
            QuestRules.ScheduledEvent running = rules.MtfSeason;
            server.EachSecond += () =>
            {
                QuestRules.ScheduledEvent season = rules.MtfSeason;
                if (season.Id != running.Id && DateTime.UtcNow >= running.Start.AddSeconds(running.SecondsDuration))
                    EndSeason(server, running);
                running = season;
            };

            // The closed seasons and the play-test point queries carry nothing back but an error.
            server.On<ClosedSeasonsQueryRequest>((int)MtfProtocolMessageId.MtfSeasonListQueryId, (session, request) =>
                session.Player == null ? Reply.Fail(new ClosedSeasonsQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes())
                    : Reply.Ok(new ClosedSeasonsQueryResponse().ToBytes()));

            // Special chests: each opens a while after the player first sees them, and is collected once.
            server.On<SpecialChestQueryRequest>((int)GameCommands.SpecialChestQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new SpecialChestQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                if (player.SpecialChestsStartedAt == null)
                    player.SpecialChestsStartedAt = DateTime.UtcNow;
                List<SpecialChest> chests = new List<SpecialChest>();
                foreach (QuestRules.SpecialChest rule in rules.SpecialChests)
                {
                    if (player.CollectedSpecialChests.Contains(rule.Id))
                        continue;
                    chests.Add(new SpecialChest
                    {
                        Id = rule.Id,
                        SecondsUntilCollect = SecondsUntil(player.SpecialChestsStartedAt.Value.AddSeconds(rule.Seconds)),
                        Reward = new Quantity { WodId = rule.RewardStatId, Amount = rule.RewardAmount }
                    });
                }
                return Reply.Ok(new SpecialChestQueryResponse { SpecialChest = chests }.ToBytes());
            });

            server.On<SpecialChestCollectRequest>((int)GameCommands.SpecialChestCollect, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new SpecialChestCollectResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<QuestRules.SpecialChest> collected = new List<QuestRules.SpecialChest>();
                foreach (long id in request.SpecialChestId)
                {
                    QuestRules.SpecialChest rule = rules.SpecialChests.Find(chest => chest.Id == id);
                    if (rule == null || player.SpecialChestsStartedAt == null || player.CollectedSpecialChests.Contains(id) ||
                        SecondsUntil(player.SpecialChestsStartedAt.Value.AddSeconds(rule.Seconds)) > 0)
                        return Reply.Fail(new SpecialChestCollectResponse { Error = AccountHandlers.Refused("Chest " + id + " cannot be collected") }.ToBytes());
                    collected.Add(rule);
                }
                List<Stat> changed = new List<Stat>();
                foreach (QuestRules.SpecialChest rule in collected)
                {
                    player.CollectedSpecialChests.Add(rule.Id);
                    changed.AddRange(AddStat(player, rule.RewardStatId, rule.RewardAmount));
                }
                return Reply.Ok(new SpecialChestCollectResponse { StatList = changed, CurrentInventory = new List<Quantity>() }.ToBytes());
            });

            // Player profile.
            server.On<PlayerProfileQueryRequest>((int)GameCommands.PlayerProfileQuery, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new PlayerProfileQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                PlayerState player = server.World.Find(request.PlayerId);
                if (player == null)
                    return Reply.Fail(new PlayerProfileQueryResponse { Error = AccountHandlers.Error(ErrorCodes.PlayerProfileAccountNotFound, "No such player") }.ToBytes());

                UnitsHandlers.Might(server.World, player);
                List<Stat> stats = new List<Stat>();
                foreach (KeyValuePair<int, double> stat in player.Stats)
                    stats.Add(new Stat { StatId = stat.Key, CurrentValue = stat.Value });
                AllianceState alliance = server.World.FindAlliance(player.AllianceId);
                return Reply.Ok(new PlayerProfileQueryResponse
                {
                    Player = new Player { Id = player.Id, Name = player.Name, AllianceId = player.AllianceId, Icon = player.VisualWodId },
                    VisualWodId = player.VisualWodId,
                    Status = player.StatusMessage,
                    Might = player.StatValue(rules.MightStatId),
                    Kills = player.StatValue(rules.KillsStatId),
                    ProfileStats = stats,
                    Alliance = alliance == null ? null : server.World.ToMessage(alliance),
                    Hero = HeroHandlers.HeroOf(player, server.World.UnitRules)
                }.ToBytes());
            });

            server.On<ChangePlayerStatusRequest>((int)GameCommands.PlayerProfileChangeStatus, (session, request) =>
            {
                if (session.Player == null)
                    return Reply.Fail(new ChangePlayerStatusResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (request.Message != null && request.Message.Length > rules.StatusMessageMaxLength)
                    return Reply.Fail(new ChangePlayerStatusResponse { Error = AccountHandlers.Refused("Status too long"), Message = session.Player.StatusMessage }.ToBytes());

                session.Player.StatusMessage = request.Message ?? string.Empty;
                return Reply.Ok(new ChangePlayerStatusResponse { Message = session.Player.StatusMessage }.ToBytes());
            });

            server.On<ChangePlayerVisualRequest>((int)GameCommands.PlayerProfileChangeVisual, (session, request) =>
            {
                // A new picture takes one picture-change consumable, bought first when asked.
                List<int> changedStats = new List<int>();
                string refusal = session.Player == null ? null
                    : InventoryHandlers.TakeOrBuy(server.World, session.Player, request.ConsumableWodId, ConsumableType.ChangePlayerImage, request.PurchaseAndUse, changedStats);
                if (session.Player == null || refusal != null)
                    return Reply.Fail(new ChangePlayerVisualResponse { Error = session.Player == null ? AccountHandlers.NotLoggedIn() : AccountHandlers.Refused(refusal) }.ToBytes());

                session.Player.VisualWodId = request.VisualWodId;
                return Reply.Ok(new ChangePlayerVisualResponse
                {
                    VisualWodId = request.VisualWodId,
                    CurrentInventory = session.Player.ConsumableList(),
                    StatList = session.Player.StatList(changedStats)
                }.ToBytes());
            });
        }

        public const int VaultInvestmentTimeCheatId = 200;

        private static void StartQuests(PlayerState player, QuestRules rules)
        {
            if (player.BaseQuests == null)
            {
                player.BaseQuests = new List<PlayerState.QuestState>();
                foreach (int wodId in rules.FirstBaseQuests)
                    player.BaseQuests.Add(new PlayerState.QuestState { WodId = wodId });
            }
            // Daily quests start again each day.
            if (player.DailyQuests == null || player.DailyQuestsResetAt <= DateTime.UtcNow)
            {
                player.DailyQuests = new List<PlayerState.QuestState>();
                foreach (QuestRules.Quest rule in rules.DailyQuests)
                    player.DailyQuests.Add(new PlayerState.QuestState { WodId = rule.WodId });
                player.DailyQuestsResetAt = DateTime.UtcNow.Date.AddDays(1);
                player.DailyLootboxCollected = false;
            }
        }

        private static void EndSeason(Server server, QuestRules.ScheduledEvent ended)
        {
            QuestRules rules = server.World.QuestRules;
            Season season = new Season { Id = ended.Id, SecondsSinceStart = ended.SecondsDuration, SecondsDuration = ended.SecondsDuration };
            List<PlayerState> ranking = server.World.Players();
            ranking.RemoveAll(other => other.MtfPoints <= 0);
            ranking.Sort((a, b) => b.MtfPoints.CompareTo(a.MtfPoints));
            List<RankingPlayer> places = Page(ranking, 0, 0, other => other.MtfPoints);
            for (int index = 0; index < ranking.Count; index++)
            {
                List<Stat> stats = Give(server.World, ranking[index], Place(rules.MtfSoloPlaces, index + 1));
                server.PushTo(ranking[index], 117, new SeasonRankingEndUpdateNoticePlayer { EndedSeason = season, PlayerRanking = places[index], InventoryList = ranking[index].ConsumableList(), StatList = stats }.ToBytes());
            }
            Func<AllianceState, long> points = alliance => AlliancePoints(server.World, alliance);
            List<AllianceState> alliances = server.World.Alliances();
            alliances.RemoveAll(alliance => points(alliance) <= 0);
            alliances.Sort((a, b) => points(b).CompareTo(points(a)));
            for (int index = 0; index < alliances.Count; index++)
            {
                RankingAlliance place = new RankingAlliance { Position = index + 1, TotalPoints = points(alliances[index]), Alliance = server.World.ToMessage(alliances[index]) };
                foreach (long id in alliances[index].Members)
                {
                    PlayerState member = server.World.Find(id);
                    List<Stat> stats = Give(server.World, member, Place(rules.MtfAlliancePlaces, index + 1));
                    server.PushTo(member, 166, new SeasonRankingEndUpdateNoticeAlliance { EndedSeason = season, AllianceRanking = place, InventoryList = member.ConsumableList(), StatList = stats }.ToBytes());
                }
            }
            foreach (PlayerState player in ranking)
                player.MtfPoints = 0;
        }

        /// <summary>
        /// The rewards of a place: those of the first entry that reaches it, else none.
        /// </summary>
        private static Dictionary<int, long> Place(SortedDictionary<long, Dictionary<int, long>> places, long position)
        {
            foreach (KeyValuePair<long, Dictionary<int, long>> place in places)
                if (position <= place.Key)
                    return place.Value;
            return new Dictionary<int, long>();
        }

        /// <summary>
        /// An alliance's MTF points: the sum of its members'.
        /// </summary>
        private static long AlliancePoints(World world, AllianceState alliance)
        {
            long sum = 0;
            foreach (long id in alliance.Members)
                sum += world.Find(id).MtfPoints;
            return sum;
        }

        /// <summary>
        /// A quest's progress is the value of the stat it tracks; it never goes back.
        /// </summary>
        private static bool UpdateProgress(PlayerState player, QuestRules rules, PlayerState.QuestState quest)
        {
            QuestRules.Quest rule = rules.FindQuest(quest.WodId);
            double progress = rule == null ? quest.Progress : Math.Min(rule.Amount, Math.Max(quest.Progress, player.StatValue(rule.StatId)));
            bool changed = progress != quest.Progress;
            quest.Progress = progress;
            return changed;
        }

        private static void UpdateProgress(PlayerState player, QuestRules rules)
        {
            foreach (PlayerState.QuestState quest in player.BaseQuests)
                UpdateProgress(player, rules, quest);
            foreach (PlayerState.QuestState quest in player.DailyQuests)
                UpdateProgress(player, rules, quest);
        }

        /// <summary>
        /// Pushes QuestUpdateNotice with the quests whose progress moved, and the base quests just
        /// given.
        /// </summary>
        internal static void PushQuestUpdates(Session session, PlayerState player, QuestRules rules)
        {
            List<PlayerState.QuestState> changedBase = new List<PlayerState.QuestState>();
            foreach (PlayerState.QuestState quest in player.BaseQuests)
                if (UpdateProgress(player, rules, quest) || quest.Progress == 0 || quest.Progress >= rules.FindQuest(quest.WodId).Amount)
                    changedBase.Add(quest);
            List<PlayerState.QuestState> changedDaily = new List<PlayerState.QuestState>();
            foreach (PlayerState.QuestState quest in player.DailyQuests)
                if (UpdateProgress(player, rules, quest))
                    changedDaily.Add(quest);
            session.Push(QuestUpdateNoticeId, new QuestUpdateNotice
            {
                ChangedBaseQuest = BaseQuestList(changedBase),
                ChangedDailyQuest = DailyQuestList(changedDaily, rules)
            }.ToBytes());
        }

        private static bool LootboxAvailable(PlayerState player, QuestRules rules)
        {
            if (player.DailyLootboxCollected || player.DailyQuests.Count == 0)
                return false;
            foreach (PlayerState.QuestState quest in player.DailyQuests)
                if (!quest.Collected)
                    return false;
            return true;
        }

        private static List<BaseQuest> BaseQuestList(List<PlayerState.QuestState> quests)
        {
            List<BaseQuest> list = new List<BaseQuest>();
            foreach (PlayerState.QuestState quest in quests)
                list.Add(new BaseQuest { WodId = quest.WodId, Progress = quest.Progress });
            return list;
        }

        private static List<DailyQuest> DailyQuestList(List<PlayerState.QuestState> quests, QuestRules rules)
        {
            List<DailyQuest> list = new List<DailyQuest>();
            foreach (PlayerState.QuestState quest in quests)
            {
                QuestRules.Quest rule = rules.FindQuest(quest.WodId);
                list.Add(new DailyQuest { WodId = quest.WodId, Progress = quest.Progress, Amount = rule.Amount, Finished = quest.Collected });
            }
            return list;
        }

        private static PlayerState.QuestState Find(List<PlayerState.QuestState> quests, int wodId)
        {
            foreach (PlayerState.QuestState quest in quests)
                if (quest.WodId == wodId)
                    return quest;
            return null;
        }

        private static void StartMissions(PlayerState player, QuestRules rules)
        {
            bool refresh = player.DailyMissions == null || player.DailyMissionsRefreshAt <= DateTime.UtcNow;
            bool sameAlliance = player.MissionsAllianceId == player.AllianceId;
            if (!refresh && sameAlliance)
                return;
            // A refresh keeps the running and finished missions and offers the open ones anew; the
            // alliance missions are offered to an alliance's members, anew in another alliance.
            List<PlayerState.MissionState> missions = new List<PlayerState.MissionState>();
            if (player.DailyMissions != null)
                missions.AddRange(player.DailyMissions.FindAll(mission => (mission.Rule.Type == MissionType.Daily || sameAlliance) && (mission.FinishesAt != null || !refresh)));
            List<QuestRules.Mission> offered = refresh ? new List<QuestRules.Mission>(rules.DailyMissions) : new List<QuestRules.Mission>();
            if (player.AllianceId != 0 && (refresh || !sameAlliance))
                offered.AddRange(rules.AllianceMissions);
            foreach (QuestRules.Mission rule in offered)
                missions.Add(new PlayerState.MissionState { Id = ++player.LastMissionId, Rule = rule });
            player.DailyMissions = missions;
            player.MissionsAllianceId = player.AllianceId;
            if (refresh)
                player.DailyMissionsRefreshAt = DateTime.UtcNow.AddSeconds(rules.MissionsRefreshSeconds);
        }

        private static PlayerState.MissionState FindMission(PlayerState player, long id)
        {
            return player.DailyMissions.Find(mission => mission.Id == id);
        }

        private static string Skip(PlayerState.MissionState mission, long seconds)
        {
            mission.FinishesAt = mission.FinishesAt.Value.AddSeconds(-seconds);
            return null;
        }

        public static MissionData Mission(PlayerState.MissionState mission)
        {
            long remaining = mission.FinishesAt == null ? mission.Rule.Seconds : SecondsUntil(mission.FinishesAt.Value);
            return new MissionData
            {
                Id = mission.Id,
                Type = mission.Rule.Type,
                State = mission.FinishesAt == null ? MissionState.Open : remaining > 0 ? MissionState.Started : MissionState.Finished,
                Quality = mission.Rule.Quality,
                Duration = mission.Rule.Seconds,
                SecondsRemaining = (int)remaining,
                RewardList = new List<Quantity> { new Quantity { WodId = mission.Rule.RewardStatId, Amount = mission.Rule.RewardAmount } }
            };
        }

        // The client reads the interest as the factor of the payout (principal included): 1.1 pays 110%.
        public static VaultInvestmentData Investment(PlayerState.Investment investment)
        {
            return new VaultInvestmentData
            {
                InvestmentOption = investment.Option,
                InvestmentAmount = investment.Amount,
                InvestmentInterest = 1 + investment.Interest,
                InvestmentSeconds = investment.Seconds,
                InvestmentSecondsRemaining = SecondsUntil(investment.EndsAt)
            };
        }

        /// <summary>
        /// Grants the player a one-time reward of the rules, once: its contents (consumables, else
        /// stats) are added and the player is told (notice 172) and given its stats (notice 66).
        /// Returns why it was refused, or null.
        /// </summary>
        public static string GrantOneTimeReward(Server server, PlayerState player, int wodId)
        {
            QuestRules.OneTimeReward reward = server.World.QuestRules.OneTimeRewards.Find(r => r.WodId == wodId);
            if (reward == null)
                return "Unknown one-time reward " + wodId;
            if (!player.GrantedOneTimeRewards.Add(wodId))
                return "One-time reward " + wodId + " already granted";

            List<Quantity> contents = new List<Quantity>();
            List<Stat> stats = new List<Stat>();
            foreach (KeyValuePair<int, long> content in reward.Contents)
            {
                if (server.World.FindConsumable(content.Key) != null)
                    player.AddConsumables(content.Key, content.Value);
                else
                    stats.AddRange(AddStat(player, content.Key, content.Value));
                contents.Add(new Quantity { WodId = content.Key, Amount = content.Value });
            }
            server.PushTo(player, OneTimeRewardNoticeId, new OneTimeReward { OneTimeRewardId = wodId, Trigger = reward.Trigger, Rewards = contents, AdditionalNumbers = new List<int>() }.ToBytes());
            PushStats(server, player, stats);
            return null;
        }

        /// <summary>
        /// Tells the player of its stats changed (the PlayerPrivateUpdate notice, 66).
        /// </summary>
        public static void PushStats(Server server, PlayerState player, List<Stat> stats)
        {
            server.PushTo(player, 66, new Com.Elroria.Millennium.Protobuf.Player.PlayerPrivateUpdateNotice { Players = new List<Com.Elroria.Millennium.Protobuf.Player.Player>(), PlayerPrivateData = new Com.Elroria.Millennium.Protobuf.Player.PlayerPrivateNoticeData { StatList = stats } }.ToBytes());
        }

        /// <summary>
        /// The points the units the player trains give in the events running now. The milestones
        /// the points pass, as the client counts them (above the points before, up to the points
        /// after), are granted, and the player told (notice 163).
        /// </summary>
        public static void AwardEventPoints(Server server, PlayerState player, int unitWodId, long amount)
        {
            World world = server.World;
            foreach (QuestRules.EventCharacteristic characteristic in world.QuestRules.EventCharacteristics)
            {
                QuestRules.ScheduledEvent running = world.QuestRules.ScheduledEvents.Find(e => e.CharacteristicWodId == characteristic.WodId && SecondsUntil(e.Start.AddSeconds(e.SecondsDuration)) > 0 && e.Start <= DateTime.UtcNow);
                double points;
                if (running == null || !characteristic.PointsPerUnit.TryGetValue(unitWodId, out points))
                    continue;
                long before = Points(player, running.Id);
                player.EventPoints[running.Id] = before + (long)(points * amount);
                List<Stat> stats = new List<Stat>();
                List<QuestRules.EventReward> passed = characteristic.Milestones.FindAll(m => m.From > before && m.From <= Points(player, running.Id));
                passed.ForEach(milestone => stats.AddRange(Give(world, player, milestone.Contents)));
                if (passed.Count > 0)
                    server.PushTo(player, 163, new EventProgressNotice { Event = Event(world, player, running), StatChanges = stats, ConsumableInventory = player.ConsumableList() }.ToBytes());
            }
        }

        /// <summary>
        /// The events that have ended: each player online who scored in one is given the
        /// balancing's reward of their rank, and told of the end (notice 164), once.
        /// </summary>
        private static void EndEvents(Server server)
        {
            foreach (QuestRules.ScheduledEvent ended in server.World.QuestRules.ScheduledEvents)
            {
                if (SecondsUntil(ended.Start.AddSeconds(ended.SecondsDuration)) > 0)
                    continue;
                QuestRules.EventCharacteristic characteristic = server.World.QuestRules.EventCharacteristics.Find(c => c.WodId == ended.CharacteristicWodId);
                List<PlayerState> ranking = Ranking(server.World, ended.Id);
                for (int rank = 1; rank <= ranking.Count; rank++)
                {
                    PlayerState player = ranking[rank - 1];
                    if (!server.IsOnline(player) || !player.EndedEvents.Add(ended.Id))
                        continue;
                    QuestRules.EventReward reward = characteristic.RankingRewards.Find(r => r.From <= rank && rank <= r.To);
                    List<Stat> stats = reward != null ? Give(server.World, player, reward.Contents) : new List<Stat>();
                    server.PushTo(player, 164, new EventRankingEndUpdateNotice
                    {
                        EndedEvent = new ScheduledEventId { Id = ended.Id, EventCharacteristicWodId = ended.CharacteristicWodId },
                        Ranking = new ScheduledEventSimpleRanking { EventPoints = Points(player, ended.Id), EventRank = rank },
                        StatChanges = stats,
                        ConsumableInventory = player.ConsumableList()
                    }.ToBytes());
                }
            }
        }

        /// <summary>The event as the player sees it: its timing, the player's points and rank (0: unranked).</summary>
        private static ScheduledEvent Event(World world, PlayerState player, QuestRules.ScheduledEvent rule)
        {
            int rank = Ranking(world, rule.Id).IndexOf(player);
            return new ScheduledEvent
            {
                Id = new ScheduledEventId { Id = rule.Id, EventCharacteristicWodId = rule.CharacteristicWodId },
                Timing = new ScheduledEventTiming
                {
                    SecondsDuration = rule.SecondsDuration,
                    SecondsRelativeToStart = (int)(DateTime.UtcNow - rule.Start).TotalSeconds
                },
                Ranking = new ScheduledEventSimpleRanking { EventPoints = Points(player, rule.Id), EventRank = rank < 0 ? 0 : rank + 1 }
            };
        }

        /// <summary>Adds the contents (consumables, else stats) to the player; returns the stats changed.</summary>
        public static List<Stat> Give(World world, PlayerState player, Dictionary<int, long> contents)
        {
            List<Stat> stats = new List<Stat>();
            foreach (KeyValuePair<int, long> content in contents)
            {
                if (world.FindConsumable(content.Key) != null)
                    player.AddConsumables(content.Key, content.Value);
                else
                    stats.AddRange(AddStat(player, content.Key, content.Value));
            }
            return stats;
        }

        /// <summary>
        /// The mining rig's level-up, seen once the rig is built above its first level: the
        /// one-time rewards of that trigger are granted (each once).
        /// </summary>
        public static void GrantMiningRigLevelUpRewards(Server server, PlayerState player)
        {
            if (MiningRigLevel(server.World, player) > 1)
                foreach (QuestRules.OneTimeReward reward in server.World.QuestRules.OneTimeRewards)
                    if (reward.Trigger == "mining_rig_level_up")
                        GrantOneTimeReward(server, player, reward.WodId);
        }

        /// <summary>
        /// The level the player's mining rig is built to (one under a level still being built),
        /// 0 without one.
        /// </summary>
        private static int MiningRigLevel(World world, PlayerState player)
        {
            int level = 0;
            DateTime now = DateTime.UtcNow;
            foreach (KeyValuePair<int, int> slot in player.Buildings ?? new Dictionary<int, int>())
            {
                BuildingRules.Level built = world.BuildingRules.BuildingLevels[slot.Value];
                if (built.CharacteristicId != world.QuestRules.MiningRigCharacteristicId)
                    continue;
                bool upgrading = player.BuildingTasks.Exists(task => task.SlotId == slot.Key && task.End > now);
                level = Math.Max(level, upgrading ? built.Number - 1 : built.Number);
            }
            return level;
        }

        private static long Points(PlayerState player, long eventId)
        {
            long points;
            return player.EventPoints.TryGetValue(eventId, out points) ? points : 0;
        }

        /// <summary>
        /// The players who scored in the event, best first.
        /// </summary>
        private static List<PlayerState> Ranking(World world, long eventId)
        {
            List<PlayerState> ranking = world.Players();
            ranking.RemoveAll(other => Points(other, eventId) <= 0);
            ranking.Sort((a, b) => Points(b, eventId).CompareTo(Points(a, eventId)));
            return ranking;
        }

        private static List<RankingPlayer> Page(List<PlayerState> ranking, int offset, int limit, Func<PlayerState, long> points)
        {
            List<RankingPlayer> page = new List<RankingPlayer>();
            for (int index = Math.Max(0, offset); index < ranking.Count && (limit <= 0 || page.Count < limit); index++)
            {
                PlayerState other = ranking[index];
                page.Add(new RankingPlayer
                {
                    Position = index + 1,
                    TotalPoints = points(other),
                    Player = new Player { Id = other.Id, Name = other.Name, AllianceId = other.AllianceId, Icon = other.VisualWodId }
                });
            }
            return page;
        }

        private static List<Stat> AddStat(PlayerState player, int statId, double amount)
        {
            player.Stats[statId] = player.StatValue(statId) + amount;
            return new List<Stat> { new Stat { StatId = statId, CurrentValue = player.Stats[statId] } };
        }

        private static long SecondsUntil(DateTime time)
        {
            return Math.Max(0, (long)Math.Ceiling((time - DateTime.UtcNow).TotalSeconds));
        }
    }
}
