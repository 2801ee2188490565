// Stand-in for the game's server: the balancing of buildings and research it keeps, and the
// resources the players' buildings produce.
using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using PELSALIA.Millennium;

namespace GameServer
{
    public partial class World
    {
        public BuildingRules BuildingRules = BuildingRules.Load(BuildingRules.FindData());

        /// <summary>
        /// Each resource produced since it was last counted, up to its capacity (a stock above it is
        /// kept); then its production stat, the production abilities of the player's buildings (an
        /// upgrading one at its previous level) raised by the running boosts of that stat by their
        /// share, and its capacity stat, its initial value and the capacity abilities; the base level
        /// (stat 50) is the command center's level ability. Returns the stats of the resources whose
        /// production or capacity changed, and the base level if it changed.
        /// </summary>
        public List<int> ProduceResources(PlayerState player)
        {
            DateTime now = Clock();
            Dictionary<int, double> built = new Dictionary<int, double>(), boosts = new Dictionary<int, double>();
            foreach (KeyValuePair<int, int> slot in player.Buildings)
            {
                PlayerState.TimedTask task = player.BuildingTasks.Find(t => t.SlotId == slot.Key && t.End > DateTime.UtcNow);
                BuildingRules.Level level;
                int target;
                if (BuildingRules.BuildingLevels.TryGetValue(task != null ? task.PreviousWodId : slot.Value, out level))
                    foreach (KeyValuePair<int, double> ability in level.Abilities)
                        if (BuildingRules.ModifierTargets.TryGetValue(ability.Key, out target) || (target = ability.Key) == BaseLevelStatId)
                            built[target] = built.GetValueOrDefault(target) + ability.Value;
            }
            foreach (ActiveBuff running in player.ActiveBuffs(DateTime.UtcNow))
            {
                TargetStatEffect effect = Array.Find(ConsumablesMetadata.TimedBuffs, wod => wod.Id == running.WodId).PrimaryEffect;
                StatModifierWod modifier = Array.Find(StatsMetadata.StatModifiers, wod => wod.Id == effect.TargetStatWodId);
                if (modifier != null && modifier.Format() != "amount")
                    boosts[modifier.TargetWods[0].TargetWodId] = boosts.GetValueOrDefault(modifier.TargetWods[0].TargetWodId) + effect.Value;
            }
            List<int> changed = new List<int>();
            foreach (int[] resource in BuildingRules.Resources)
            {
                int possessed = resource[0], capacity = resource[1], production = resource[2];
                if (player.ResourcesCounted != DateTime.MinValue)
                    Produce(player, possessed, capacity, production, now - player.ResourcesCounted);
                double hourly = built.GetValueOrDefault(production) * (1 + boosts.GetValueOrDefault(production));
                double held = BuildingRules.PlayerStatsInit.GetValueOrDefault(capacity) + built.GetValueOrDefault(capacity);
                if (hourly != player.StatValue(production) || held != player.StatValue(capacity))
                {
                    player.Stats[production] = hourly;
                    player.Stats[capacity] = held;
                    changed.AddRange(resource);
                }
            }
            double baseLevel = built.GetValueOrDefault(BaseLevelStatId);
            if (baseLevel != player.StatValue(BaseLevelStatId))
            {
                player.Stats[BaseLevelStatId] = baseLevel;
                changed.Add(BaseLevelStatId);
            }
            player.ResourcesCounted = now;
            return changed;
        }
    }
}
