// Stand-in for the game's server: the player's base (query), its buildings (construct, upgrade,
// cancel, remove, time skip) and research (start, time skip, cancel), answered from the request,
// the player's state and the building and research balancing; time is skipped with hard currency
// or with the player's time-skip consumables.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Building;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Research;
using ProtoBuilding = Com.Elroria.Millennium.Protobuf.Building.Building;
using ProtoBuildingTask = Com.Elroria.Millennium.Protobuf.Building.BuildingTask;
using ProtoResearch = Com.Elroria.Millennium.Protobuf.Research.Research;
using ProtoResearchTask = Com.Elroria.Millennium.Protobuf.Research.ResearchTask;

namespace GameServer
{
    public static class BuildingHandlers
    {
        public static void Register(Server server)
        {
            World world = server.World;

            // The resources are produced each second; a player told of the production or capacity
            // changed (a building done or removed, a boost used or run out), with the stocks.
            server.EachSecond += () =>
            {
                foreach (PlayerState player in world.Players())
                {
                    List<int> changed = player.Buildings != null ? world.ProduceResources(player) : null;
                    if (changed != null && changed.Count > 0)
                        QuestHandlers.PushStats(server, player, player.StatList(changed));
                }
            };

            server.On<PlayerBaseQueryRequest>((int)GameCommands.PlayerBaseQuery, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                if (player == null)
                    return Reply.Fail(new PlayerBaseQueryResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                QuestHandlers.GrantMiningRigLevelUpRewards(server, player);
                UnitsHandlers.Might(world, player);
                DateTime now = DateTime.UtcNow;
                PlayerBaseQueryResponse response = new PlayerBaseQueryResponse
                {
                    StatList = AllStats(world, player),
                    BuildingList = new List<ProtoBuilding>(),
                    BuildingTaskList = new List<ProtoBuildingTask>(),
                    ResearchList = new List<ProtoResearch>(),
                    ResearchTaskList = new List<ProtoResearchTask>(),
                    StartedMissions = player.DailyMissions == null ? new List<Com.Elroria.Millennium.Protobuf.Missions.MissionData>() : player.DailyMissions.FindAll(mission => mission.FinishesAt != null).ConvertAll(QuestHandlers.Mission),
                    SlotRestrictionWodIds = new List<int>(),
                    UnlockedPremiumSlotWodIds = new List<int>(),
                    TeleportInformation = new TeleportInformation { TeleportStatus = TeleportStatus.Finished, SecondsUntilBaseIsStabilized = Math.Max(0, (long)Math.Ceiling((player.BaseStabilizedAt - now).TotalSeconds)) }
                };
                foreach (KeyValuePair<int, int> building in player.Buildings)
                    response.BuildingList.Add(new ProtoBuilding { SlotId = building.Key, WodId = building.Value });
                foreach (PlayerState.TimedTask task in player.BuildingTasks)
                    response.BuildingTaskList.Add(BuildingTaskOf(task, now));
                foreach (KeyValuePair<int, int> research in player.Researches)
                    response.ResearchList.Add(new ProtoResearch { CharacteristicWodId = research.Key, LevelWodId = research.Value });
                foreach (PlayerState.TimedTask task in player.ResearchTasks)
                    response.ResearchTaskList.Add(ResearchTaskOf(task, now));
                UnitsHandlers.FillBase(player, world.UnitRules, response);
                response.ShieldSecondsRemaining = response.ShieldDurationSeconds = WorldMapHandlers.ShieldSeconds(world, player);
                return Reply.Ok(response.ToBytes());
            });

            server.On<ConstructBuildingRequest>((int)GameCommands.ConstructBuilding, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                BuildingRules rules = world.BuildingRules;
                BuildingRules.Level level = null;
                int previous = -1;
                if (player != null)
                    refusal = CanConstruct(world, player, request.SlotId, request.WodId, request.InstantConstruct, out level, out previous);
                if (refusal != null)
                    return Reply.Fail(new ConstructBuildingResponse { Error = AccountHandlers.Refused(refusal), Building = SlotAsItIs(player, request.SlotId) }.ToBytes());

                Dictionary<int, double> price = new Dictionary<int, double>(level.Costs);
                if (request.InstantConstruct)
                    Add(price, rules.HardCurrencyStatId, world.PriceOfTime(level.Seconds - rules.FreeSkipSeconds));
                if (!CanPay(player, price))
                    return Reply.Fail(new ConstructBuildingResponse { Error = AccountHandlers.Refused("Not enough resources"), Building = SlotAsItIs(player, request.SlotId) }.ToBytes());

                DateTime now = DateTime.UtcNow;
                ConstructBuildingResponse response = new ConstructBuildingResponse
                {
                    StatList = Pay(player, price),
                    Building = new ProtoBuilding { SlotId = request.SlotId, WodId = level.Id },
                    ConsumableList = player.ConsumableList(),
                    SlotRestrictionWodIds = new List<int>()
                };
                player.Buildings[request.SlotId] = level.Id;
                if (!request.InstantConstruct && level.Seconds > 0)
                {
                    PlayerState.TimedTask task = NewTask(player, level, now);
                    task.SlotId = request.SlotId;
                    task.PreviousWodId = previous;
                    task.Paid = price;
                    player.BuildingTasks.Add(task);
                    response.BuildingTask = BuildingTaskOf(task, now);
                }
                QuestHandlers.GrantMiningRigLevelUpRewards(server, player);
                response.StatList = StatsOf(player, response.StatList.ConvertAll(stat => stat.StatId));
                return Reply.Ok(response.ToBytes());
            });

            server.On<ConstructionCancelRequest>((int)GameCommands.ConstructionCancel, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                PlayerState.TimedTask task = player != null ? player.BuildingTasks.Find(t => t.SlotId == request.SlotId) : null;
                if (player != null && task == null)
                    refusal = "No construction in slot " + request.SlotId;
                if (refusal != null)
                    return Reply.Fail(new ConstructionCancelResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.BuildingTasks.Remove(task);
                world.FindAlliance(player.AllianceId)?.Helps.RemoveAll(help => help.Task == task);
                if (task.PreviousWodId == -1)
                    player.Buildings.Remove(request.SlotId);
                else
                    player.Buildings[request.SlotId] = task.PreviousWodId;
                return Reply.Ok(new ConstructionCancelResponse
                {
                    BaseId = request.BaseId,
                    Building = new ProtoBuilding { SlotId = request.SlotId, WodId = task.PreviousWodId },
                    StatList = Refund(player, task.Paid),
                    Taskid = task.Id,
                    IsCancelled = true
                }.ToBytes());
            });

            server.On<ConstructionTimeSkipRequest>((int)GameCommands.ConstructionTimeSkip, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                PlayerState.TimedTask task = player != null ? player.BuildingTasks.Find(t => t.SlotId == request.SlotId) : null;
                if (player != null && task == null)
                    refusal = "No construction in slot " + request.SlotId;
                DateTime now = DateTime.UtcNow;
                List<int> changedStats = new List<int>();
                if (refusal == null)
                    refusal = SkipTime(world, player, task, request.UseHardCurrency, request.ConsumablesToUse, request.PurchaseAndUse, now, changedStats, world.BuildingRules.FreeSkipSeconds);
                if (refusal != null)
                    return Reply.Fail(new ConstructionTimeSkipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                QuestHandlers.GrantMiningRigLevelUpRewards(server, player);
                ConstructionTimeSkipResponse response = new ConstructionTimeSkipResponse
                {
                    BaseId = request.BaseId,
                    StatList = StatsOf(player, changedStats),
                    ItemList = ItemsOf(player, request.UseHardCurrency ? null : request.ConsumablesToUse),
                    TaskId = task.Id,
                    SlotRestrictionWodIds = new List<int>()
                };
                if (task.End <= now)
                    player.BuildingTasks.Remove(task);
                else
                    response.BuildingTask = BuildingTaskOf(task, now);
                return Reply.Ok(response.ToBytes());
            });

            server.On<RemoveBuildingRequest>((int)GameCommands.RemoveBuilding, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                int wodId = -1;
                if (player != null && !player.Buildings.TryGetValue(request.SlotId, out wodId))
                    refusal = "No building in slot " + request.SlotId;
                else if (player != null && world.BuildingRules.Buildings[world.BuildingRules.BuildingLevels[wodId].CharacteristicId].MinQuantity > 0)
                    refusal = "This building cannot be removed";
                if (refusal != null)
                    return Reply.Fail(new RemoveBuildingResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.Buildings.Remove(request.SlotId);
                player.BuildingTasks.RemoveAll(t => t.SlotId == request.SlotId);
                return Reply.Ok(new RemoveBuildingResponse { BaseId = request.BaseId, StatList = new List<Stat>() }.ToBytes());
            });

            // The debug console's cheat: the player's base is stabilized so many seconds from now.
            server.On<ChangeBaseStabilizeTimeCheatRequest>((int)GameCommands.ChangeBaseStabilizeTimeCheat, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                if (player == null)
                    return Reply.Fail(new ChangeBaseStabilizeTimeCheatResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.BaseStabilizedAt = DateTime.UtcNow.AddSeconds(request.SecondsUntilStabilized);
                return Reply.Ok(new ChangeBaseStabilizeTimeCheatResponse().ToBytes());
            });

            server.On<ResearchStartRequest>((int)GameCommands.ResearchStart, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                BuildingRules rules = world.BuildingRules;
                BuildingRules.Level level = null;
                if (player != null)
                {
                    int done;
                    level = player.Researches.TryGetValue(request.CharacteristicWodId, out done)
                        ? (rules.ResearchLevels[done].NextId != -1 ? rules.ResearchLevels[rules.ResearchLevels[done].NextId] : null)
                        : rules.FirstResearchLevel(request.CharacteristicWodId);
                    if (level == null)
                        refusal = "No further level of research " + request.CharacteristicWodId;
                    else if (player.ResearchTasks.Exists(t => t.Target.CharacteristicId == request.CharacteristicWodId))
                        refusal = "This research is already running";
                    else if (!request.IsInstant && player.ResearchTasks.Count >= BuildingRules.Queues(world, player, rules.ResearchQueuesStatId, rules.ResearchQueues))
                        refusal = "The research queue is full";
                    else if (!RequirementsMet(rules, player, level))
                        refusal = "Requirements not met";
                }
                Dictionary<int, double> price = null;
                if (refusal == null)
                {
                    price = new Dictionary<int, double>(level.Costs);
                    if (request.IsInstant)
                        Add(price, rules.HardCurrencyStatId, world.PriceOfTime(level.Seconds));
                    if (!CanPay(player, price))
                        refusal = "Not enough resources";
                }
                if (refusal != null)
                    return Reply.Fail(new ResearchStartResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                DateTime now = DateTime.UtcNow;
                ResearchStartResponse response = new ResearchStartResponse { StatList = Pay(player, price) };
                if (request.IsInstant || level.Seconds <= 0)
                {
                    response.StatList.AddRange(Researched(player, level));
                    response.Research = new ProtoResearch { CharacteristicWodId = level.CharacteristicId, LevelWodId = level.Id };
                }
                else
                {
                    PlayerState.TimedTask task = NewTask(player, level, now);
                    task.Paid = price;
                    player.ResearchTasks.Add(task);
                    response.ResearchTask = ResearchTaskOf(task, now);
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<ResearchTimeSkipRequest>((int)GameCommands.ResearchTimeSkip, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                PlayerState.TimedTask task = player != null ? player.ResearchTasks.Find(t => t.Id == request.TaskId) : null;
                if (player != null && task == null)
                    refusal = "No research task " + request.TaskId;
                DateTime now = DateTime.UtcNow;
                List<int> changedStats = new List<int>();
                if (refusal == null)
                    refusal = SkipTime(world, player, task, request.UseHardCurrency, request.ConsumablesToUse, request.PurchaseAndUse, now, changedStats, 0);
                if (refusal != null)
                    return Reply.Fail(new ResearchTimeSkipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                ResearchTimeSkipResponse response = new ResearchTimeSkipResponse
                {
                    TaskId = task.Id,
                    StatList = StatsOf(player, changedStats),
                    ItemList = ItemsOf(player, request.UseHardCurrency ? null : request.ConsumablesToUse)
                };
                if (task.End <= now)
                {
                    player.ResearchTasks.Remove(task);
                    response.StatList.AddRange(Researched(player, task.Target));
                    response.Research = new ProtoResearch { CharacteristicWodId = task.Target.CharacteristicId, LevelWodId = task.Target.Id };
                }
                else
                    response.ResearchTask = ResearchTaskOf(task, now);
                return Reply.Ok(response.ToBytes());
            });

            server.On<ResearchCancelRequest>((int)GameCommands.ResearchCancel, (session, request) =>
            {
                string refusal;
                PlayerState player = Base(world, session, request.BaseId, out refusal);
                PlayerState.TimedTask task = player != null ? player.ResearchTasks.Find(t => t.Id == request.TaskId) : null;
                if (player != null && task == null)
                    refusal = "No research task " + request.TaskId;
                if (refusal != null)
                    return Reply.Fail(new ResearchCancelResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.ResearchTasks.Remove(task);
                world.FindAlliance(player.AllianceId)?.Helps.RemoveAll(help => help.Task == task);
                return Reply.Ok(new ResearchCancelResponse { IsCanceled = true, TaskId = task.Id, StatList = Refund(player, task.Paid) }.ToBytes());
            });
        }

        /// <summary>
        /// The logged-in player whose base the request names, with its finished tasks settled; a
        /// new base first gets its initial buildings.
        /// </summary>
        private static PlayerState Base(World world, Session session, long baseId, out string refusal)
        {
            PlayerState player = session.Player;
            refusal = player == null ? "Not logged in" : player.BaseId != baseId ? "Not your base: " + baseId : null;
            if (refusal != null)
                return null;

            if (player.Buildings == null)
                player.Buildings = new Dictionary<int, int>(world.BuildingRules.InitialBuildings);
            DateTime now = DateTime.UtcNow;
            player.BuildingTasks.RemoveAll(t => t.End <= now);
            foreach (PlayerState.TimedTask task in player.ResearchTasks.FindAll(t => t.End <= now))
            {
                Researched(player, task.Target);
                player.ResearchTasks.Remove(task);
            }
            return player;
        }

        /// <summary>
        /// The research level is the player's, with its rewards (the hero's experience...) and its
        /// abilities (the level's bonus, stat 4111...); returns the stats they changed.
        /// </summary>
        private static List<Stat> Researched(PlayerState player, BuildingRules.Level level)
        {
            List<Stat> changed = new List<Stat>();
            player.Researches[level.CharacteristicId] = level.Id;
            foreach (KeyValuePair<int, double> reward in level.Rewards)
            {
                Add(player.Stats, reward.Key, reward.Value);
                changed.Add(new Stat { StatId = reward.Key, CurrentValue = player.Stats[reward.Key] });
            }
            foreach (KeyValuePair<int, double> ability in level.Abilities)
            {
                player.Stats[ability.Key] = ability.Value;
                changed.Add(new Stat { StatId = ability.Key, CurrentValue = ability.Value });
            }
            return changed;
        }

        /// <summary>
        /// Null when the level may be built in the slot: a first level in an empty slot of its type
        /// (within the building's maximum), or the next level of the building the slot holds; an
        /// instant construction takes no queue.
        /// </summary>
        private static string CanConstruct(World world, PlayerState player, int slotId, int wodId, bool instant, out BuildingRules.Level level, out int previous)
        {
            BuildingRules rules = world.BuildingRules;
            previous = -1;
            string slotType;
            if (!rules.BuildingLevels.TryGetValue(wodId, out level))
                return "Unknown building " + wodId;
            if (!rules.Slots.TryGetValue(slotId, out slotType))
                return "Unknown slot " + slotId;
            BuildingRules.Characteristic building = rules.Buildings[level.CharacteristicId];
            if (building.SlotType != slotType)
                return "This building does not fit slot " + slotId;
            if (player.BuildingTasks.Exists(t => t.SlotId == slotId))
                return "Slot " + slotId + " is under construction";
            if (!instant && player.BuildingTasks.Count >= BuildingRules.Queues(world, player, rules.BuildingQueuesStatId, rules.BuildingQueues))
                return "The construction queue is full";

            int current;
            if (player.Buildings.TryGetValue(slotId, out current))
            {
                if (rules.BuildingLevels[current].NextId != wodId)
                    return "Slot " + slotId + " holds another building or level";
                previous = current;
            }
            else if (level.Number != 1)
                return "Slot " + slotId + " is empty";
            else
            {
                int count = 0;
                foreach (int held in player.Buildings.Values)
                    if (rules.BuildingLevels[held].CharacteristicId == level.CharacteristicId)
                        count++;
                if (count >= building.MaxQuantity)
                    return "No more of this building may be built";
            }
            return RequirementsMet(rules, player, level) ? null : "Requirements not met";
        }

        private static bool RequirementsMet(BuildingRules rules, PlayerState player, BuildingRules.Level level)
        {
            foreach (int required in level.Requirements)
            {
                BuildingRules.Level needed;
                if (rules.BuildingLevels.TryGetValue(required, out needed))
                {
                    bool owned = false;
                    foreach (KeyValuePair<int, int> slot in player.Buildings)
                    {
                        // A building under construction counts at the level it had before.
                        PlayerState.TimedTask task = player.BuildingTasks.Find(t => t.SlotId == slot.Key);
                        int held = task != null ? task.PreviousWodId : slot.Value;
                        BuildingRules.Level heldLevel;
                        if (rules.BuildingLevels.TryGetValue(held, out heldLevel) && heldLevel.CharacteristicId == needed.CharacteristicId && heldLevel.Number >= needed.Number)
                            owned = true;
                    }
                    if (!owned)
                        return false;
                }
                else if (rules.ResearchLevels.TryGetValue(required, out needed))
                {
                    int done;
                    if (!player.Researches.TryGetValue(needed.CharacteristicId, out done) || rules.ResearchLevels[done].Number < needed.Number)
                        return false;
                }
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Takes time off a running task: all of it for hard currency (the price of the time left
        /// beyond the free seconds), all of it for nothing within the free seconds, or what the
        /// time skips used take off. Null when done, else why it was refused.
        /// </summary>
        private static string SkipTime(World world, PlayerState player, PlayerState.TimedTask task, bool useHardCurrency, List<Quantity> consumables, bool purchaseAndUse, DateTime now, List<int> changedStats, int freeSeconds)
        {
            if (!useHardCurrency && (consumables == null || consumables.Count == 0) && task.SecondsUntilEnd(now) <= freeSeconds)
            {
                task.End = now;
                return null;
            }
            if (useHardCurrency)
            {
                Dictionary<int, double> price = new Dictionary<int, double> { { world.BuildingRules.HardCurrencyStatId, world.PriceOfTime(task.SecondsUntilEnd(now) - freeSeconds) } };
                if (!CanPay(player, price))
                    return "Not enough hard currency";
                Pay(player, price);
                changedStats.Add(world.BuildingRules.HardCurrencyStatId);
                task.End = now;
                return null;
            }
            long skipped;
            string refusal = InventoryHandlers.SkipTime(world, player, consumables, purchaseAndUse, changedStats, out skipped);
            if (refusal == null)
                task.End = task.End.AddSeconds(-skipped);
            return refusal;
        }

        /// <summary>
        /// The slot unchanged by a refused construction (the building answer is required).
        /// </summary>
        private static ProtoBuilding SlotAsItIs(PlayerState player, int slotId)
        {
            int wodId;
            if (player == null || player.Buildings == null || !player.Buildings.TryGetValue(slotId, out wodId))
                wodId = -1;
            return new ProtoBuilding { SlotId = slotId, WodId = wodId };
        }

        private static List<Stat> StatsOf(PlayerState player, List<int> statIds)
        {
            List<Stat> stats = new List<Stat>();
            foreach (int id in statIds)
                stats.Add(new Stat { StatId = id, CurrentValue = player.StatValue(id) });
            return stats;
        }

        /// <summary>
        /// The consumables used, with the number now held.
        /// </summary>
        private static List<Quantity> ItemsOf(PlayerState player, List<Quantity> used)
        {
            List<Quantity> items = new List<Quantity>();
            if (used != null)
                foreach (Quantity quantity in used)
                    items.Add(new Quantity { WodId = quantity.WodId, Amount = player.ConsumableCount(quantity.WodId) });
            return items;
        }

        private static PlayerState.TimedTask NewTask(PlayerState player, BuildingRules.Level level, DateTime now)
        {
            return new PlayerState.TimedTask { Id = ++PlayerState.LastTaskId, Target = level, Start = now, End = now.AddSeconds(level.Seconds) };
        }

        private static bool CanPay(PlayerState player, Dictionary<int, double> price)
        {
            foreach (KeyValuePair<int, double> cost in price)
            {
                double held;
                player.Stats.TryGetValue(cost.Key, out held);
                if (held < cost.Value)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the price off the stats held; returns the stats changed.
        /// </summary>
        private static List<Stat> Pay(PlayerState player, Dictionary<int, double> price)
        {
            List<Stat> changed = new List<Stat>();
            foreach (KeyValuePair<int, double> cost in price)
            {
                Add(player.Stats, cost.Key, -cost.Value);
                changed.Add(new Stat { StatId = cost.Key, CurrentValue = player.Stats[cost.Key] });
            }
            return changed;
        }

        /// <summary>
        /// Gives back what a cancelled task cost; returns the stats changed.
        /// </summary>
        private static List<Stat> Refund(PlayerState player, Dictionary<int, double> paid)
        {
            Dictionary<int, double> back = new Dictionary<int, double>();
            foreach (KeyValuePair<int, double> cost in paid)
                back[cost.Key] = -cost.Value;
            return Pay(player, back);
        }

        private static void Add(Dictionary<int, double> values, int id, double amount)
        {
            double held;
            values.TryGetValue(id, out held);
            values[id] = held + amount;
        }

        private static List<Stat> AllStats(World world, PlayerState player)
        {
            List<Stat> stats = new List<Stat>();
            foreach (KeyValuePair<int, double> stat in world.BuffedStats(player, DateTime.UtcNow))
                stats.Add(new Stat { StatId = stat.Key, CurrentValue = stat.Value });
            return stats;
        }

        private static ProtoBuildingTask BuildingTaskOf(PlayerState.TimedTask task, DateTime now)
        {
            return new ProtoBuildingTask { Id = task.Id, SlotId = task.SlotId, TaskDuration = DurationOf(task, now), CanRequestHelp = !task.HelpAsked };
        }

        private static ProtoResearchTask ResearchTaskOf(PlayerState.TimedTask task, DateTime now)
        {
            return new ProtoResearchTask { Id = task.Id, CharacteristicWodId = task.Target.CharacteristicId, LevelWodId = task.Target.Id, TaskDuration = DurationOf(task, now), CanRequestHelp = !task.HelpAsked };
        }

        private static TaskDuration DurationOf(PlayerState.TimedTask task, DateTime now)
        {
            return new TaskDuration { SecondsDuration = (int)(task.End - task.Start).TotalSeconds, SecondsUntilEnd = task.SecondsUntilEnd(now) };
        }
    }
}
