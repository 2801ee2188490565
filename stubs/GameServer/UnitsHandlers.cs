// Stand-in for the game's server: units (train, cancel, speed up, dismiss, a fight's losses), the
// hospital (revive, cancel, speed up, the hospitalize cheat) and traps, and the might they give the player, answered
// from the request and the player's state.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Base;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Military;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using PELSALIA.Millennium.Network;

namespace GameServer
{
    public static class UnitsHandlers
    {

        public static void Register(Server server)
        {
            UnitRules rules = server.World.UnitRules;

            server.On<UnitsRecruitmentRequest>(PelsaliaRequestId.UNIT_TRAINING, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsRecruitmentResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                UnitRules.CombatAsset unit;
                string refusal = !rules.Units.TryGetValue(request.Quantity.WodId, out unit) ? "Unknown unit"
                    : request.Quantity.Amount <= 0 ? "Nothing to train"
                    : request.Quantity.Amount > player.StatValue(rules.TrainingCapacityStatId) ? "Above the training capacity"
                    : !request.IsInstant && player.UnitTasks.Count >= rules.TrainingQueues ? "All training queues are busy"
                    : null;
                long seconds = unit == null ? 0 : unit.SecondsPerUnit * request.Quantity.Amount;
                List<Stat> stats = new List<Stat>();
                Dictionary<int, long> paid = new Dictionary<int, long>();
                if (refusal == null)
                    refusal = Pay(player, server.World, unit.Costs, request.Quantity.Amount, request.IsInstant ? seconds : 0, stats, paid);
                if (refusal != null)
                    return Reply.Fail(new UnitsRecruitmentResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                QuestHandlers.AwardEventPoints(server, player, unit.WodId, request.Quantity.Amount);
                UnitsRecruitmentResponse response = new UnitsRecruitmentResponse { StatList = stats, IsInstant = request.IsInstant };
                if (request.IsInstant)
                {
                    PlayerState.Add(player.Units, unit.WodId, request.Quantity.Amount);
                    response.Quantity = Held(player.Units, unit.WodId);
                    stats.Add(Might(server.World, player));
                }
                else
                {
                    PlayerState.CombatTask task = NewTask(player, unit.WodId, request.Quantity.Amount, seconds, paid);
                    player.UnitTasks.Add(task);
                    response.UnitsTask = UnitsTask(task);
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<UnitsRecruitmentCancelRequest>(PelsaliaRequestId.UNIT_TRAINING_CANCEL, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsRecruitmentCancelResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.CombatTask task = player.UnitTasks.Find(t => t.Id == request.TaskId);
                if (task == null)
                    return Reply.Fail(new UnitsRecruitmentCancelResponse { Error = AccountHandlers.Refused("No such training") }.ToBytes());

                player.UnitTasks.Remove(task);
                return Reply.Ok(new UnitsRecruitmentCancelResponse { IsCanceled = true, TaskId = task.Id, StatList = GiveBack(player, task.Paid) }.ToBytes());
            });

            server.On<UnitsRecruitmentTimeSkipRequest>(PelsaliaRequestId.UNIT_TRAINING_TIME_SKIP, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsRecruitmentTimeSkipResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.CombatTask task = player.UnitTasks.Find(t => t.Id == request.TaskId);
                List<Stat> stats = new List<Stat>();
                string refusal = task == null ? "No such training" : Skip(server.World, player, request.UseHardCurrency, request.ConsumablesToUse, ref task.EndsAt, stats);
                if (refusal != null)
                    return Reply.Fail(new UnitsRecruitmentTimeSkipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                UnitsRecruitmentTimeSkipResponse response = new UnitsRecruitmentTimeSkipResponse { TaskId = task.Id, StatList = stats, ItemList = player.ConsumableList() };
                if (task.EndsAt > DateTime.UtcNow)
                {
                    response.UnitsTask = UnitsTask(task);
                }
                else
                {
                    player.UnitTasks.Remove(task);
                    PlayerState.Add(player.Units, task.WodId, task.Amount);
                    response.UnitsQuantity = Held(player.Units, task.WodId);
                    stats.Add(Might(server.World, player));
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<UnitsDestroyRequest>(PelsaliaRequestId.UNIT_DESTROY, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsDestroyResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                int wodId = request.Quantity.WodId;
                if (request.Quantity.Amount <= 0 || PlayerState.Held(player.Units, wodId) < request.Quantity.Amount)
                    return Reply.Fail(new UnitsDestroyResponse { Error = AccountHandlers.Refused("Not so many units held") }.ToBytes());

                PlayerState.Add(player.Units, wodId, -request.Quantity.Amount);
                return Reply.Ok(new UnitsDestroyResponse { Quantity = Held(player.Units, wodId), StatList = new List<Stat> { Might(server.World, player) } }.ToBytes());
            });

            server.On<HospitalizeUnitsCheatRequest>((int)GameCommands.HospitalizeUnitsCheat, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new HospitalizeUnitsCheatResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                List<Quantity> hospitalized = new List<Quantity>();
                foreach (Quantity unit in request.Units)
                {
                    long amount = Math.Min(unit.Amount, PlayerState.Held(player.Units, unit.WodId));
                    PlayerState.Add(player.Units, unit.WodId, -amount);
                    PlayerState.Add(player.Hospitalized, unit.WodId, amount);
                    hospitalized.Add(Held(player.Hospitalized, unit.WodId));
                }
                return Reply.Ok(new HospitalizeUnitsCheatResponse { HospitalizedUnitsList = hospitalized }.ToBytes());
            });

            server.On<UnitsRevivalRequest>(PelsaliaRequestId.UNIT_REVIVAL, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsRevivalResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                string refusal = request.UnitsToRevive.Count == 0 ? "Nothing to revive"
                    : !request.IsInstant && player.HospitalTask != null ? "The hospital is busy"
                    : null;
                Dictionary<int, long> costs = new Dictionary<int, long>();
                long seconds = 0;
                foreach (Quantity unit in request.UnitsToRevive)
                {
                    UnitRules.CombatAsset rule;
                    if (!rules.Units.TryGetValue(unit.WodId, out rule) || unit.Amount <= 0 || PlayerState.Held(player.Hospitalized, unit.WodId) < unit.Amount)
                    {
                        refusal = refusal ?? "Not so many wounded units";
                        break;
                    }
                    foreach (KeyValuePair<int, long> cost in rule.HealingCosts)
                        PlayerState.Add(costs, cost.Key, (long)Math.Round(cost.Value * unit.Amount * player.StatValue(rules.HealingCostByEquipmentStatId) * player.StatValue(rules.HealingCostByResearchStatId), MidpointRounding.ToEven));
                    seconds += rule.HealingSecondsPerUnit * unit.Amount;
                }
                List<Stat> stats = new List<Stat>();
                Dictionary<int, long> paid = new Dictionary<int, long>();
                if (refusal == null)
                    refusal = Pay(player, server.World, costs, 1, request.IsInstant ? seconds : 0, stats, paid);
                if (refusal != null)
                    return Reply.Fail(new UnitsRevivalResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                UnitsRevivalResponse response = new UnitsRevivalResponse
                {
                    IsInstant = request.IsInstant,
                    UpdatedStats = stats,
                    UpdatedBaseUnits = new List<Quantity>()
                };
                PlayerState.RevivalTask task = request.IsInstant ? null : new PlayerState.RevivalTask
                {
                    Id = ++PlayerState.LastTaskId,
                    SecondsDuration = (int)seconds,
                    EndsAt = DateTime.UtcNow.AddSeconds(seconds),
                    Paid = paid
                };
                foreach (Quantity unit in request.UnitsToRevive)
                {
                    PlayerState.Add(player.Hospitalized, unit.WodId, -unit.Amount);
                    if (task != null)
                        PlayerState.Add(task.Units, unit.WodId, unit.Amount);
                    else
                        PlayerState.Add(player.Units, unit.WodId, unit.Amount);
                    response.UpdatedBaseUnits.Add(Held(player.Units, unit.WodId));
                }
                stats.Add(Might(server.World, player));
                if (task != null)
                {
                    player.HospitalTask = task;
                    response.HospitalsTask = HospitalsTask(task);
                }
                response.HospitalizedUnitsList = Wounded(player);
                return Reply.Ok(response.ToBytes());
            });

            server.On<UnitsRevivalCancelRequest>(PelsaliaRequestId.UNIT_REVIVAL_CANCEL, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsRevivalCancelResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                PlayerState.RevivalTask task = player.HospitalTask;
                if (task == null)
                    return Reply.Fail(new UnitsRevivalCancelResponse { Error = AccountHandlers.Refused("No revival to cancel") }.ToBytes());

                player.HospitalTask = null;
                foreach (KeyValuePair<int, long> unit in task.Units)
                    PlayerState.Add(player.Hospitalized, unit.Key, unit.Value);
                return Reply.Ok(new UnitsRevivalCancelResponse { IsCanceled = true, StatList = GiveBack(player, task.Paid) }.ToBytes());
            });

            server.On<UnitsRevivalTimeSkipRequest>(PelsaliaRequestId.UNIT_REVIVAL_TIME_SKIP, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new UnitsRevivalTimeSkipResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.RevivalTask task = player.HospitalTask;
                List<Stat> stats = new List<Stat>();
                string refusal = task == null ? "No revival running" : Skip(server.World, player, request.UseHardCurrency, request.ConsumablesToUse, ref task.EndsAt, stats);
                if (refusal != null)
                    return Reply.Fail(new UnitsRevivalTimeSkipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                UnitsRevivalTimeSkipResponse response = new UnitsRevivalTimeSkipResponse
                {
                    StatList = stats,
                    ItemList = player.ConsumableList(),
                    UnitsQuantity = new List<Quantity>(),
                    HospitalizedUnitsList = new List<Quantity>()
                };
                if (task.EndsAt > DateTime.UtcNow)
                {
                    response.HospitalsTask = HospitalsTask(task);
                    return Reply.Ok(response.ToBytes());
                }
                player.HospitalTask = null;
                foreach (KeyValuePair<int, long> unit in task.Units)
                {
                    PlayerState.Add(player.Units, unit.Key, unit.Value);
                    response.UnitsQuantity.Add(Held(player.Units, unit.Key));
                }
                response.HospitalizedUnitsList = Wounded(player);
                stats.Add(Might(server.World, player));
                return Reply.Ok(response.ToBytes());
            });

            server.On<TrapsConstructionRequest>(PelsaliaRequestId.TRAP_CONSTRUCTION, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new TrapsConstructionResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                UnitRules.CombatAsset trap;
                string refusal = !rules.Traps.TryGetValue(request.Quantity.WodId, out trap) ? "Unknown trap"
                    : request.Quantity.Amount <= 0 ? "Nothing to build"
                    : TrapsHeld(player) + request.Quantity.Amount > player.StatValue(rules.TrapCapacityStatId) ? "Above the trap capacity"
                    : !request.IsInstant && player.TrapTask != null ? "Traps are already being built"
                    : null;
                long seconds = trap == null ? 0 : trap.SecondsPerUnit * request.Quantity.Amount;
                List<Stat> stats = new List<Stat>();
                Dictionary<int, long> paid = new Dictionary<int, long>();
                if (refusal == null)
                    refusal = Pay(player, server.World, trap.Costs, request.Quantity.Amount, request.IsInstant ? seconds : 0, stats, paid);
                if (refusal != null)
                    return Reply.Fail(new TrapsConstructionResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                TrapsConstructionResponse response = new TrapsConstructionResponse { StatList = stats, IsInstant = request.IsInstant };
                if (request.IsInstant)
                {
                    PlayerState.Add(player.Traps, trap.WodId, request.Quantity.Amount);
                    response.Quantity = Held(player.Traps, trap.WodId);
                    stats.Add(Might(server.World, player));
                }
                else
                {
                    player.TrapTask = NewTask(player, trap.WodId, request.Quantity.Amount, seconds, paid);
                    response.TrapsTask = TrapsTask(player.TrapTask);
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<TrapsConstructionCancelRequest>((int)GameCommands.TrapsConstructionCancel, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new TrapsConstructionCancelResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                PlayerState.CombatTask task = player.TrapTask;
                if (task == null)
                    return Reply.Fail(new TrapsConstructionCancelResponse { Error = AccountHandlers.Refused("No traps being built") }.ToBytes());

                player.TrapTask = null;
                return Reply.Ok(new TrapsConstructionCancelResponse { IsCanceled = true, StatList = GiveBack(player, task.Paid) }.ToBytes());
            });

            server.On<TrapsConstructionTimeSkipRequest>(PelsaliaRequestId.TRAPS_CONSTRUCTION_TIME_SKIP, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new TrapsConstructionTimeSkipResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.CombatTask task = player.TrapTask;
                List<Stat> stats = new List<Stat>();
                string refusal = task == null ? "No traps being built" : Skip(server.World, player, request.UseHardCurrency, request.ConsumablesToUse, ref task.EndsAt, stats);
                if (refusal != null)
                    return Reply.Fail(new TrapsConstructionTimeSkipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                TrapsConstructionTimeSkipResponse response = new TrapsConstructionTimeSkipResponse { StatList = stats, ItemList = player.ConsumableList() };
                if (task.EndsAt > DateTime.UtcNow)
                {
                    response.TrapsTask = TrapsTask(task);
                }
                else
                {
                    player.TrapTask = null;
                    PlayerState.Add(player.Traps, task.WodId, task.Amount);
                    response.TrapsQuantity = Held(player.Traps, task.WodId);
                    stats.Add(Might(server.World, player));
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<TrapsDestroyRequest>(PelsaliaRequestId.TRAPS_DESTROY, (session, request) =>
            {
                PlayerState player = Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new TrapsDestroyResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                int wodId = request.Quantity.WodId;
                if (request.Quantity.Amount <= 0 || PlayerState.Held(player.Traps, wodId) < request.Quantity.Amount)
                    return Reply.Fail(new TrapsDestroyResponse { Error = AccountHandlers.Refused("Not so many traps held") }.ToBytes());

                PlayerState.Add(player.Traps, wodId, -request.Quantity.Amount);
                return Reply.Ok(new TrapsDestroyResponse { Quantity = Held(player.Traps, wodId), StatList = new List<Stat> { Might(server.World, player) } }.ToBytes());
            });
        }

        /// <summary>
        /// The units, traps, wounded units and their tasks of the player's base, as the base query
        /// answers them; the units' stats of the base a player does not have yet start at the rules'
        /// values.
        /// </summary>
        public static void FillBase(PlayerState player, UnitRules rules, PlayerBaseQueryResponse response)
        {
            player.SettleTasks(DateTime.UtcNow, rules);
            foreach (KeyValuePair<int, double> stat in rules.StartingStats)
            {
                if (player.Stats.ContainsKey(stat.Key))
                    continue;
                player.Stats[stat.Key] = stat.Value;
                response.StatList.Add(new Stat { StatId = stat.Key, CurrentValue = stat.Value });
            }
            response.UnitsList = Quantities(player.Units);
            response.TrapsList = Quantities(player.Traps);
            response.HospitalizedUnitsList = Wounded(player);
            response.UnitsTaskList = player.UnitTasks.ConvertAll(UnitsTask);
            response.TrapsTaskList = player.TrapTask == null ? new List<TrapsTask>() : new List<TrapsTask> { TrapsTask(player.TrapTask) };
            response.HospitalsTaskList = player.HospitalTask == null ? new List<HospitalsTask>() : new List<HospitalsTask> { HospitalsTask(player.HospitalTask) };
        }

        /// <summary>
        /// Sets the player's might (stat 100205, the ability its units and traps carry in the
        /// balancing) from what it holds, its tasks settled: each unit in the base and each trap, its
        /// might times the amount (none for a kind the rules do not know). Returns the stat, as the
        /// player now has it.
        /// </summary>
        internal static Stat Might(World world, PlayerState player)
        {
            UnitRules rules = world.UnitRules;
            player.SettleTasks(DateTime.UtcNow, rules);
            double might = Might(rules.Units, player.Units) + Might(rules.Traps, player.Traps);
            player.Stats[world.QuestRules.MightStatId] = might;
            return new Stat { StatId = world.QuestRules.MightStatId, CurrentValue = might };
        }

        private static double Might(Dictionary<int, UnitRules.CombatAsset> kinds, Dictionary<int, long> held)
        {
            UnitRules.CombatAsset kind;
            return held.Sum(amount => kinds.TryGetValue(amount.Key, out kind) ? kind.Might * amount.Value : 0);
        }

        /// <summary>
        /// A fight's losses: each kind of unit of the army (the units at home when null) keeps the
        /// share left (leftPercentage of 100, rounded once); the units lost are wounded and wait in the player's
        /// hospital to be revived, or die where the player has none. The player hears of its units
        /// and wounded (PlayerPrivateUpdate notice, 66). Hands back what is left of the army.
        /// </summary>
        internal static List<Quantity> TakeLosses(Server server, PlayerState player, List<Quantity> army, double leftPercentage)
        {
            World world = server.World;
            bool hospital = player.Buildings != null && player.Buildings.Values.Any(b => world.BuildingRules.BuildingLevels.TryGetValue(b, out BuildingRules.Level level) && level.CharacteristicId == world.UnitRules.HospitalCharacteristicId);
            List<Quantity> left = new List<Quantity>();
            foreach (Quantity unit in army ?? Quantities(player.Units))
            {
                long lost = unit.Amount - Survivors(unit.Amount, leftPercentage);
                if (unit.Amount > lost)
                    left.Add(new Quantity { WodId = unit.WodId, Amount = unit.Amount - lost });
                if (army == null)
                    PlayerState.Add(player.Units, unit.WodId, -lost);
                if (hospital)
                    PlayerState.Add(player.Hospitalized, unit.WodId, lost);
            }
            server.PushTo(player, 66, new Com.Elroria.Millennium.Protobuf.Player.PlayerPrivateUpdateNotice
            {
                PlayerBaseData = new List<Com.Elroria.Millennium.Protobuf.Player.PlayerBasePrivateNoticeData> { new Com.Elroria.Millennium.Protobuf.Player.PlayerBasePrivateNoticeData
                {
                    BaseId = world.BaseOf(player).Id, StatList = new List<Stat> { Might(world, player) }, UnitsList = Quantities(player.Units),
                    TrapsList = Quantities(player.Traps), HospitalizedUnitsList = Wounded(player)
                } }
            }.ToBytes());
            return left;
        }

        /// <summary>
        /// The units of a kind left after a fight: the share left (percent) of them, rounded once,
        /// as the losses take them and the battle's report counts them.
        /// </summary>
        internal static long Survivors(long amount, double leftPercentage)
        {
            return (long)Math.Round(amount * leftPercentage / 100);
        }

        /// <summary>
        /// The player's wounded units as the client counts them: the units being healed stay listed until their heal ends.
        /// </summary>
        internal static List<Quantity> Wounded(PlayerState player)
        {
            Dictionary<int, long> wounded = new Dictionary<int, long>(player.Hospitalized);
            if (player.HospitalTask != null)
                foreach (KeyValuePair<int, long> unit in player.HospitalTask.Units)
                    PlayerState.Add(wounded, unit.Key, unit.Value);
            return Quantities(wounded);
        }

        internal static List<Quantity> Quantities(Dictionary<int, long> amounts)
        {
            List<Quantity> list = new List<Quantity>();
            foreach (KeyValuePair<int, long> amount in amounts)
                list.Add(new Quantity { WodId = amount.Key, Amount = amount.Value });
            return list;
        }

        internal static PlayerState Settled(Session session, UnitRules rules)
        {
            if (session.Player != null)
                session.Player.SettleTasks(DateTime.UtcNow, rules);
            return session.Player;
        }

        /// <summary>
        /// Takes costs × amount from the resources held, and the hard currency that skipping
        /// `seconds` costs; refuses (taking nothing) when the player holds too little.
        /// </summary>
        internal static string Pay(PlayerState player, World world, Dictionary<int, long> costs, long amount, long seconds, List<Stat> stats, Dictionary<int, long> paid)
        {
            UnitRules rules = world.UnitRules;
            Dictionary<int, long> total = new Dictionary<int, long>();
            foreach (KeyValuePair<int, long> cost in costs)
                PlayerState.Add(total, cost.Key, cost.Value * amount);
            PlayerState.Add(total, rules.HardCurrencyStatId, world.PriceOfTime(seconds));
            foreach (KeyValuePair<int, long> cost in total)
                if (player.StatValue(cost.Key) < cost.Value)
                    return cost.Key == rules.HardCurrencyStatId ? "Not enough hard currency" : "Not enough resources";
            foreach (KeyValuePair<int, long> cost in total)
            {
                player.Stats[cost.Key] = player.StatValue(cost.Key) - cost.Value;
                PlayerState.Add(paid, cost.Key, cost.Value);
                stats.Add(new Stat { StatId = cost.Key, CurrentValue = player.Stats[cost.Key] });
            }
            return null;
        }

        private static long TrapsHeld(PlayerState player)
        {
            long held = player.TrapTask == null ? 0 : player.TrapTask.Amount;
            foreach (long amount in player.Traps.Values)
                held += amount;
            return held;
        }

        internal static List<Stat> GiveBack(PlayerState player, Dictionary<int, long> paid)
        {
            List<Stat> stats = new List<Stat>();
            foreach (KeyValuePair<int, long> cost in paid)
            {
                player.Stats[cost.Key] = player.StatValue(cost.Key) + cost.Value;
                stats.Add(new Stat { StatId = cost.Key, CurrentValue = player.Stats[cost.Key] });
            }
            return stats;
        }

        /// <summary>
        /// Hard currency finishes the task at once for its time left; speed-up items held take
        /// their seconds off its end.
        /// </summary>
        internal static string Skip(World world, PlayerState player, bool useHardCurrency, List<Quantity> itemsToUse, ref DateTime endsAt, List<Stat> stats)
        {
            DateTime now = DateTime.UtcNow;
            if (useHardCurrency)
            {
                string refusal = Pay(player, world, new Dictionary<int, long>(), 0, (long)Math.Ceiling((endsAt - now).TotalSeconds), stats, new Dictionary<int, long>());
                if (refusal == null)
                    endsAt = now;
                return refusal;
            }
            if (itemsToUse == null || itemsToUse.Count == 0)
                return "Nothing to speed up with";

            long seconds = 0;
            foreach (Quantity item in itemsToUse)
            {
                ConsumableWod consumable = world.ConsumablesMetadata == null ? null : world.FindConsumable(item.WodId);
                TimeSkipWod timeSkip = consumable == null ? null : Array.Find(world.ConsumablesMetadata.TimeSkips, wod => wod.Id == consumable.TargetContentWodId);
                if (timeSkip == null)
                    return "Not a speed-up item";
                if (item.Amount <= 0 || player.ConsumableCount(item.WodId) < item.Amount)
                    return "Not so many speed-up items held";
                seconds += timeSkip.PrimaryEffect.TimeSkippedSeconds * item.Amount;
            }
            foreach (Quantity item in itemsToUse)
                player.AddConsumables(item.WodId, -item.Amount);
            endsAt = endsAt.AddSeconds(-seconds);
            return null;
        }

        private static PlayerState.CombatTask NewTask(PlayerState player, int wodId, long amount, long seconds, Dictionary<int, long> paid)
        {
            return new PlayerState.CombatTask
            {
                Id = ++PlayerState.LastTaskId,
                WodId = wodId,
                Amount = amount,
                SecondsDuration = (int)seconds,
                EndsAt = DateTime.UtcNow.AddSeconds(seconds),
                Paid = paid
            };
        }

        internal static Quantity Held(Dictionary<int, long> amounts, int wodId)
        {
            return new Quantity { WodId = wodId, Amount = PlayerState.Held(amounts, wodId) };
        }

        private static TaskDuration Duration(int secondsDuration, DateTime endsAt)
        {
            return new TaskDuration
            {
                SecondsDuration = secondsDuration,
                SecondsUntilEnd = Math.Max(0, (int)Math.Ceiling((endsAt - DateTime.UtcNow).TotalSeconds))
            };
        }

        public static UnitsTask UnitsTask(PlayerState.CombatTask task)
        {
            return new UnitsTask { Id = task.Id, WodId = task.WodId, Amount = task.Amount, TaskDuration = Duration(task.SecondsDuration, task.EndsAt) };
        }

        public static TrapsTask TrapsTask(PlayerState.CombatTask task)
        {
            return new TrapsTask { Id = task.Id, WodId = task.WodId, Amount = task.Amount, TaskDuration = Duration(task.SecondsDuration, task.EndsAt) };
        }

        public static HospitalsTask HospitalsTask(PlayerState.RevivalTask task)
        {
            HospitalsTask proto = new HospitalsTask { Id = task.Id, UnitsList = new List<Quantity>(), TaskDuration = Duration(task.SecondsDuration, task.EndsAt) };
            foreach (KeyValuePair<int, long> unit in task.Units)
                proto.UnitsList.Add(new Quantity { WodId = unit.Key, Amount = unit.Value });
            return proto;
        }
    }
}
