// Stand-in for the game's server: hero equipment (equip, unequip by slot) and crafting
// (manufacture, cancel and speed-up, material and equipment crates, fusion, disassembly), answered
// from the request and the player's state; a timed crafting that ended is reported.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Equipment;
using Com.Elroria.Millennium.Protobuf.Hero;
using Com.Elroria.Millennium.Protobuf.Materials;
using ProtoEquipment = Com.Elroria.Millennium.Protobuf.Equipment.Equipment;

namespace GameServer
{
    public static class CraftingHandlers
    {
        public static void Register(Server server)
        {
            UnitRules rules = server.World.UnitRules;

            // A timed crafting that ended is settled; its player is told of its report (NewReport
            // notice) and of the inventory changed (InventoryUpdate notice, on which the client asks
            // for its equipment and crafting).
            server.EachSecond += () =>
            {
                foreach (PlayerState player in server.World.Players())
                {
                    if (player.Crafting != null)
                        player.SettleTasks(DateTime.UtcNow, rules);
                    if (player.CraftingReport == null)
                        continue;
                    MailHandlers.PushReport(server, player, player.CraftingReport);
                    server.PushTo(player, 173, new Com.Elroria.Millennium.Protobuf.Player.InventoryUpdateNotice().ToBytes());
                    player.CraftingReport = null;
                }
            };

            server.On<HeroEquipRequest>((int)GameCommands.HeroEquipItem, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new HeroEquipResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.OwnedEquipment equipment;
                bool worn = player.HeroEquipment.Contains(request.EquipmentId);
                string refusal = !player.Equipment.TryGetValue(request.EquipmentId, out equipment) ? "No such equipment"
                    : request.EquipType == HeroEquipType.Equip && worn ? "Already worn"
                    : request.EquipType == HeroEquipType.Unequip && !worn ? "Not worn"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new HeroEquipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                if (request.EquipType == HeroEquipType.Unequip)
                {
                    player.HeroEquipment.Remove(equipment.Id);
                }
                else
                {
                    // What the hero wears in the same slot comes off.
                    int slot = rules.Recipes[equipment.LevelWodId].SlotWodId;
                    player.HeroEquipment.RemoveAll(id => rules.Recipes[player.Equipment[id].LevelWodId].SlotWodId == slot);
                    player.HeroEquipment.Add(equipment.Id);
                }
                return Reply.Ok(new HeroEquipResponse { EquipmentIdList = new List<long>(player.HeroEquipment), StatList = new List<Stat>() }.ToBytes());
            });

            server.On<ManufactureEquipmentRequest>((int)GameCommands.ManufactureEquipment, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new ManufactureEquipmentResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                UnitRules.Recipe recipe;
                Dictionary<int, long> needed = new Dictionary<int, long>();
                foreach (int material in request.MaterialIdList)
                    PlayerState.Add(needed, material, 1);
                string refusal = !rules.Recipes.TryGetValue(request.EquipmentLevelWodId, out recipe) ? "Unknown equipment"
                    : !request.InstantManufacturing && player.Crafting != null ? "Something is already being made"
                    : request.MaterialIdList.Count != recipe.Materials.Count ? "Wrong number of materials"
                    : player.Equipment.Count + (player.Crafting != null ? 1 : 0) >= player.StatValue(rules.EquipmentInventorySizeStatId) ? "The equipment inventory is full"
                    : null;
                foreach (KeyValuePair<int, long> material in needed)
                    if (refusal == null && PlayerState.Held(player.Materials, material.Key) < material.Value)
                        refusal = "Not so many materials held";
                List<Stat> stats = new List<Stat>();
                Dictionary<int, long> paid = new Dictionary<int, long>();
                if (refusal == null)
                    refusal = UnitsHandlers.Pay(player, server.World, recipe.Costs, 1, request.InstantManufacturing ? recipe.Seconds : 0, stats, paid);
                if (refusal != null)
                    return Reply.Fail(new ManufactureEquipmentResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                foreach (KeyValuePair<int, long> material in needed)
                    PlayerState.Add(player.Materials, material.Key, -material.Value);
                // The client takes the material list as its whole material inventory.
                ManufactureEquipmentResponse response = new ManufactureEquipmentResponse { StatList = stats, MaterialList = UnitsHandlers.Quantities(player.Materials) };
                if (request.InstantManufacturing)
                {
                    response.Equipment = ToProto(player.MakeEquipment(rules, recipe, request.MaterialIdList));
                }
                else
                {
                    player.Crafting = new PlayerState.CraftingTask
                    {
                        Id = ++PlayerState.LastTaskId,
                        LevelWodId = recipe.EquipmentLevelWodId,
                        Materials = new List<int>(request.MaterialIdList),
                        SecondsDuration = recipe.Seconds,
                        EndsAt = DateTime.UtcNow.AddSeconds(recipe.Seconds),
                        Paid = paid
                    };
                    response.Task = Task(player.Crafting, rules);
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<ManufactureEquipmentCancelRequest>((int)GameCommands.CraftingCancelTask, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new ManufactureEquipmentCancelResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                PlayerState.CraftingTask task = player.Crafting;
                if (task == null || task.Id != request.TaskId)
                    return Reply.Fail(new ManufactureEquipmentCancelResponse { Error = AccountHandlers.Refused("No such crafting") }.ToBytes());

                player.Crafting = null;
                foreach (int material in task.Materials)
                    PlayerState.Add(player.Materials, material, 1);
                return Reply.Ok(new ManufactureEquipmentCancelResponse { StatList = UnitsHandlers.GiveBack(player, task.Paid), MaterialList = UnitsHandlers.Quantities(player.Materials) }.ToBytes());
            });

            server.On<ManufactureEquipmentTimeSkipRequest>((int)GameCommands.CraftingTimeSkip, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new ManufactureEquipmentTimeSkipResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                PlayerState.CraftingTask task = player.Crafting;
                List<Stat> stats = new List<Stat>();
                string refusal = task == null || task.Id != request.TaskId ? "No such crafting"
                    : UnitsHandlers.Skip(server.World, player, request.UseHardCurrency, request.ConsumablesToUse, ref task.EndsAt, stats);
                if (refusal != null)
                    return Reply.Fail(new ManufactureEquipmentTimeSkipResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                ManufactureEquipmentTimeSkipResponse response = new ManufactureEquipmentTimeSkipResponse { StatList = stats, ItemList = player.ConsumableList() };
                if (task.EndsAt > DateTime.UtcNow)
                {
                    response.Task = Task(task, rules);
                }
                else
                {
                    player.Crafting = null;
                    response.Equipment = ToProto(player.MakeEquipment(rules, rules.Recipes[task.LevelWodId], task.Materials));
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<ConsumeMaterialCrateRequest>((int)GameCommands.CraftingUseMaterialCrate, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new ConsumeMaterialCrateResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                Dictionary<int, long> contents;
                Quantity crate = request.CrateConsumable;
                string refusal = !rules.MaterialCrates.TryGetValue(crate.WodId, out contents) ? "Not a material crate" : CrateRefusal(player, crate);
                if (refusal != null)
                    return Reply.Fail(new ConsumeMaterialCrateResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.AddConsumables(crate.WodId, -crate.Amount);
                ConsumeMaterialCrateResponse response = new ConsumeMaterialCrateResponse
                {
                    AwardedMaterialList = new List<Quantity>(),
                    ConsumableInventoryList = player.ConsumableList()
                };
                foreach (KeyValuePair<int, long> material in contents)
                {
                    PlayerState.Add(player.Materials, material.Key, material.Value * crate.Amount);
                    response.AwardedMaterialList.Add(new Quantity { WodId = material.Key, Amount = material.Value * crate.Amount });
                }
                return Reply.Ok(response.ToBytes());
            });

            server.On<ConsumeEquipmentCrateRequest>((int)GameCommands.CraftingUseEquipmentCrate, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new ConsumeEquipmentCrateResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                int levelWodId;
                Quantity crate = request.CrateConsumable;
                string refusal = !rules.EquipmentCrates.TryGetValue(crate.WodId, out levelWodId) ? "Not an equipment crate" : CrateRefusal(player, crate);
                if (refusal != null)
                    return Reply.Fail(new ConsumeEquipmentCrateResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.AddConsumables(crate.WodId, -crate.Amount);
                ConsumeEquipmentCrateResponse response = new ConsumeEquipmentCrateResponse
                {
                    AwardedEquipment = new List<ProtoEquipment>(),
                    ConsumableInventory = player.ConsumableList()
                };
                for (long i = 0; i < crate.Amount; i++)
                    response.AwardedEquipment.Add(ToProto(player.MakeEquipment(rules, rules.Recipes[levelWodId], rules.Recipes[levelWodId].Materials)));
                return Reply.Ok(response.ToBytes());
            });

            server.On<FuseMaterialRequest>((int)GameCommands.CraftingFuseMaterial, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new FuseMaterialResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                // One of the material is the fusion's base; the materials sent with it are its fuel,
                // whose fusion value must reach the cost of the next quality.
                UnitRules.Material material;
                Dictionary<int, long> spent = new Dictionary<int, long> { { request.MaterialWodId, 1 } };
                double value = 0;
                string refusal = !rules.Materials.TryGetValue(request.MaterialWodId, out material) ? "Unknown material"
                    : material.FusesInto == 0 ? "This material fuses no further"
                    : null;
                foreach (Quantity fuel in request.MaterialsToFuse)
                {
                    UnitRules.Material used;
                    if (!rules.Materials.TryGetValue(fuel.WodId, out used) || fuel.Amount <= 0)
                        refusal = refusal ?? "Unknown material";
                    else
                    {
                        PlayerState.Add(spent, fuel.WodId, fuel.Amount);
                        value += fuel.Amount * used.FusionValue * player.StatValue(rules.FusionValueCoefStatId);
                    }
                }
                foreach (KeyValuePair<int, long> held in spent)
                    if (refusal == null && PlayerState.Held(player.Materials, held.Key) < held.Value)
                        refusal = "Not so many materials held";
                if (refusal == null && value < rules.Materials[material.FusesInto].FusionCost)
                    refusal = "Not enough to fuse";
                if (refusal != null)
                    return Reply.Fail(new FuseMaterialResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                foreach (KeyValuePair<int, long> held in spent)
                    PlayerState.Add(player.Materials, held.Key, -held.Value);
                PlayerState.Add(player.Materials, material.FusesInto, 1);
                return Reply.Ok(new FuseMaterialResponse
                {
                    NewMaterialWodId = material.FusesInto,
                    MaterialInventory = UnitsHandlers.Quantities(player.Materials)
                }.ToBytes());
            });

            server.On<DisassembleEquipmentRequest>((int)GameCommands.DisassembleEquipment, (session, request) =>
            {
                PlayerState player = UnitsHandlers.Settled(session, rules);
                if (player == null)
                    return Reply.Fail(new DisassembleEquipmentResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());

                PlayerState.OwnedEquipment equipment;
                string refusal = !player.Equipment.TryGetValue(request.EquipmentId, out equipment) ? "No such equipment"
                    : player.HeroEquipment.Contains(request.EquipmentId) ? "The hero wears it"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new DisassembleEquipmentResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                // The materials it was made of come back.
                player.Equipment.Remove(equipment.Id);
                Dictionary<int, long> back = new Dictionary<int, long>();
                foreach (int material in equipment.Materials)
                    PlayerState.Add(back, material, 1);
                DisassembleEquipmentResponse response = new DisassembleEquipmentResponse
                {
                    StatList = new List<Stat>(),
                    ConsumableList = player.ConsumableList(),
                    MaterialList = new List<Quantity>()
                };
                foreach (KeyValuePair<int, long> material in back)
                {
                    PlayerState.Add(player.Materials, material.Key, material.Value);
                    response.MaterialList.Add(new Quantity { WodId = material.Key, Amount = material.Value });
                }
                return Reply.Ok(response.ToBytes());
            });
        }

        private static string CrateRefusal(PlayerState player, Quantity crate)
        {
            return crate.Amount <= 0 ? "Nothing to open"
                : player.ConsumableCount(crate.WodId) < crate.Amount ? "Not so many crates held"
                : null;
        }

        /// <summary>The player's crafting as the client's task; null when nothing is being made.</summary>
        internal static ManufacturingTask Task(PlayerState.CraftingTask task, UnitRules rules)
        {
            return task == null ? null : new ManufacturingTask
            {
                TaskId = task.Id,
                EquipmentLevelWodId = task.LevelWodId,
                Quality = PlayerState.Quality(rules, task.Materials),
                InputMaterials = new List<int>(task.Materials),
                TaskDuration = new TaskDuration { SecondsDuration = task.SecondsDuration, SecondsUntilEnd = (int)Math.Ceiling((task.EndsAt - DateTime.UtcNow).TotalSeconds) }
            };
        }

        internal static ProtoEquipment ToProto(PlayerState.OwnedEquipment equipment)
        {
            return new ProtoEquipment
            {
                Id = equipment.Id,
                EquipmentSpec = new EquipmentSpec { LevelWodId = equipment.LevelWodId, Quality = equipment.Quality },
                CoreStats = new List<Stat>(),
                BonusStats = new List<Stat>(),
                MightValue = equipment.Might
            };
        }
    }
}
