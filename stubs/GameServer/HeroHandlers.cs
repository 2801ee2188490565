// Stand-in for the game's server: the hero query and its customization (first choice of name and
// look; later changes use up a consumable the player holds, or buy it at the store's price); its
// skills, learned a level at a time for a skill point (the player's stat of the level's modifier
// at its value) and all reset with a consumable; its level,
// reached by its experience, giving skill points.
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Hero;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;

namespace GameServer
{
    public static class HeroHandlers
    {
        public static void Register(Server server)
        {
            World world = server.World;

            server.On<HeroQueryRequest>((int)GameCommands.HeroQuery, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new HeroQueryResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                // The hero reaches each level its experience allows, and gets that level's skill points.
                UnitRules rules = world.UnitRules;
                List<Stat> stats = new List<Stat>();
                while (player.HeroLevel + 1 < rules.HeroLevels.Count && rules.HeroLevels[player.HeroLevel + 1][1] <= player.StatValue(rules.HeroExperienceStatId))
                {
                    player.HeroLevel++;
                    player.Stats[rules.HeroSkillPointsStatId] = player.StatValue(rules.HeroSkillPointsStatId) + rules.HeroLevels[player.HeroLevel][2];
                    stats = player.StatList(new[] { rules.HeroSkillPointsStatId });
                }
                return Reply.Ok(new HeroQueryResponse
                {
                    Hero = HeroOf(player, rules),
                    StatList = stats,
                    Skills = SkillsOf(player),
                    EquipmentIdList = new List<long>(player.HeroEquipment)
                }.ToBytes());
            });

            server.On<HeroFirstCustomizationRequest>((int)GameCommands.HeroFirstCustomization, (session, request) =>
            {
                PlayerState player = session.Player;
                string refusal = player == null ? null : player.HeroCustomized ? "The hero was customized already" : NameRefusal(request.Name);
                if (player == null)
                    return Reply.Fail(new HeroFirstCustomizationResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                if (refusal != null)
                    return Reply.Fail(new HeroFirstCustomizationResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.HeroName = request.Name;
                player.HeroVisualWodId = request.VisualWodId;
                player.HeroCustomized = true;
                return Reply.Ok(new HeroFirstCustomizationResponse { Hero = HeroOf(player, world.UnitRules), StatList = new List<Stat>(), Skills = new List<HeroSkill>() }.ToBytes());
            });

            server.On<HeroNameCustomizationRequest>((int)GameCommands.HeroNameCustomization, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new HeroNameCustomizationResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                List<Stat> stats = new List<Stat>();
                string refusal = NameRefusal(request.Name) ?? UseUp(world, player, request.ConsumableWodId, request.PurchaseAndUse, stats);
                if (refusal != null)
                    return Reply.Fail(new HeroNameCustomizationResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.HeroName = request.Name;
                return Reply.Ok(new HeroNameCustomizationResponse { Hero = HeroOf(player, world.UnitRules), StatList = stats, RemainingConsumable = player.ConsumableList() }.ToBytes());
            });

            server.On<HeroVisualCustomizationRequest>((int)GameCommands.HeroVisualCustomization, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new HeroVisualCustomizationResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                List<Stat> stats = new List<Stat>();
                string refusal = request.VisualWodId == player.HeroVisualWodId ? "The hero already looks so"
                    : UseUp(world, player, request.ConsumableWodId, request.PurchaseAndUse, stats);
                if (refusal != null)
                    return Reply.Fail(new HeroVisualCustomizationResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.HeroVisualWodId = request.VisualWodId;
                return Reply.Ok(new HeroVisualCustomizationResponse { Hero = HeroOf(player, world.UnitRules), StatList = stats, RemainingConsumable = player.ConsumableList() }.ToBytes());
            });
            server.On<HeroSkillUpgradeRequest>((int)GameCommands.HeroSkillUpgrade, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new HeroSkillUpgradeResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                UnitRules rules = world.UnitRules;
                int learned;
                UnitRules.HeroSkillLevel next = null;
                if (player.HeroSkills.TryGetValue(request.CharacteristicWodId, out learned))
                    rules.HeroSkillLevels.TryGetValue(rules.HeroSkillLevels[learned].Next, out next);
                else
                    foreach (UnitRules.HeroSkillLevel level in rules.HeroSkillLevels.Values)
                        if (level.CharacteristicWodId == request.CharacteristicWodId && level.Level == 1)
                            next = level;
                string refusal = next == null ? "No further level of this skill"
                    : player.StatValue(rules.HeroSkillPointsStatId) < 1 ? "No skill point left"
                    : null;
                if (refusal != null)
                    return Reply.Fail(new HeroSkillUpgradeResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                player.Stats[rules.HeroSkillPointsStatId] = player.StatValue(rules.HeroSkillPointsStatId) - 1;
                player.HeroSkills[next.CharacteristicWodId] = next.LevelWodId;
                player.Stats[next.ModifierId] = next.Value;
                return Reply.Ok(new HeroSkillUpgradeResponse
                {
                    Skill = new HeroSkill { CharacteristicWodId = next.CharacteristicWodId, LevelWodId = next.LevelWodId },
                    StatList = player.StatList(new[] { rules.HeroSkillPointsStatId, next.ModifierId })
                }.ToBytes());
            });

            server.On<HeroSkillResetAllRequest>((int)GameCommands.HeroSkillResetAll, (session, request) =>
            {
                PlayerState player = session.Player;
                if (player == null)
                    return Reply.Fail(new HeroSkillResetAllResponse { Error = AccountHandlers.NotLoggedIn() }.ToBytes());
                List<Stat> stats = new List<Stat>();
                string refusal = player.HeroSkills.Count == 0 ? "No skill to reset"
                    : UseUp(world, player, request.ConsumableWodId, request.PurchaseAndUse, stats);
                if (refusal != null)
                    return Reply.Fail(new HeroSkillResetAllResponse { Error = AccountHandlers.Refused(refusal) }.ToBytes());

                // Every level learned gives its skill point back.
                UnitRules rules = world.UnitRules;
                int points = 0;
                foreach (int level in player.HeroSkills.Values)
                {
                    points += rules.HeroSkillLevels[level].Level;
                    player.Stats[rules.HeroSkillLevels[level].ModifierId] = 0;
                    stats.AddRange(player.StatList(new[] { rules.HeroSkillLevels[level].ModifierId }));
                }
                player.HeroSkills.Clear();
                player.Stats[rules.HeroSkillPointsStatId] = player.StatValue(rules.HeroSkillPointsStatId) + points;
                stats.AddRange(player.StatList(new[] { rules.HeroSkillPointsStatId }));
                return Reply.Ok(new HeroSkillResetAllResponse { StatList = stats, RemainingConsumable = player.ConsumableList() }.ToBytes());
            });
        }

        private static List<HeroSkill> SkillsOf(PlayerState player)
        {
            List<HeroSkill> skills = new List<HeroSkill>();
            foreach (KeyValuePair<int, int> skill in player.HeroSkills)
                skills.Add(new HeroSkill { CharacteristicWodId = skill.Key, LevelWodId = skill.Value });
            return skills;
        }

        internal static Hero HeroOf(PlayerState player, UnitRules rules)
        {
            return new Hero
            {
                Id = player.Id,
                LevelWodId = (int)rules.HeroLevels[player.HeroLevel][0],
                State = player.HeroCustomized ? HeroState.CUSTOMIZED : HeroState.INITIAL,
                VisualWodId = player.HeroVisualWodId,
                Name = player.HeroName
            };
        }

        private static string NameRefusal(string name)
        {
            return string.IsNullOrWhiteSpace(name) ? "The hero needs a name" : name.Length > 20 ? "The name is too long" : null;
        }

        /// <summary>
        /// Takes one of the consumable the player holds, or with purchaseAndUse pays its store price.
        /// </summary>
        private static string UseUp(World world, PlayerState player, int consumableId, bool purchaseAndUse, List<Stat> stats)
        {
            if (!purchaseAndUse)
            {
                if (player.ConsumableCount(consumableId) < 1)
                    return "Not enough of consumable " + consumableId;
                player.AddConsumables(consumableId, -1);
                return null;
            }

            ConsumableWod consumable = world.FindConsumable(consumableId);
            ConsumableStoreWod price = consumable != null ? world.PlayerStorePrice(consumable) : null;
            if (price == null)
                return "Consumable " + consumableId + " is not sold in the store";
            if (player.StatValue(price.TargetCostWodId) < (double)price.Quantity)
                return "Not enough of currency " + price.TargetCostWodId;
            player.Stats[price.TargetCostWodId] = player.StatValue(price.TargetCostWodId) - (double)price.Quantity;
            stats.AddRange(player.StatList(new[] { price.TargetCostWodId }));
            return null;
        }
    }
}
