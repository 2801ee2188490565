/*
 * Holds stat balancing data deserialized from JSON. It covers stat modifiers, game constants, and
 * stat definitions plus initial values for players, the main base, heroes, alliances, units and
 * traps, as well as profile boosts. Every JSON property is marked Required.Always, so Json.NET
 * rejects data in which any of them is missing or null. StatFormatters is excluded from JSON and
 * is set only as a serialized Unity field. Header attributes only group the fields in the
 * inspector.
 */
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Metadata;
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "StatsMetadata", menuName = "ScriptableObjects/Balancing/StatsMetadata")]
    public class StatsMetadata : JsonDataScriptable, IBalancingDataContainer
    {

        [Header("General")]
        [JsonProperty(PropertyName = "StatModifiers", Required = Required.Always)]
        public StatModifierWod[] StatModifiers;

        /// <summary>
        /// The JSON key "GameConstants" is read into the field named GameVariables.
        /// </summary>
        [JsonProperty(PropertyName = "GameConstants", Required = Required.Always)]
        public ValueStat[] GameVariables;

        [Header("PlayerStats")]
        [JsonProperty(PropertyName = "PlayerStats", Required = Required.Always)]
        public StatWod[] PlayerStats;

        [JsonProperty(PropertyName = "PlayerStatsInit", Required = Required.Always)]
        public ValueStat[] PlayerStatsInit;

        [Header("BaseStats")]
        [JsonProperty(PropertyName = "MainBaseStats", Required = Required.Always)]
        public StatWod[] MainBaseStats;

        [JsonProperty(PropertyName = "MainBaseStatsInit", Required = Required.Always)]
        public ValueStat[] MainBaseStatsInit;

        [Header("Hero")]
        [JsonProperty(PropertyName = "HeroStats", Required = Required.Always)]
        public StatWod[] HeroStats;

        [JsonProperty(PropertyName = "HeroStatsInit", Required = Required.Always)]
        public ValueStat[] HeroStatsInit;

        [Header("Alliances")]
        [JsonProperty(PropertyName = "AllianceStatsInit", Required = Required.Always)]
        public ValueStat[] AllianceStatsInit;

        [JsonProperty(PropertyName = "AllianceStats", Required = Required.Always)]
        public StatWod[] AllianceStats;

        [Header("Units&Traps")]
        [JsonProperty(PropertyName = "TrapStatsInit", Required = Required.Always)]
        public CombatAssetStatWod[] TrapStatsInit;

        [JsonProperty(PropertyName = "UnitStatsInit", Required = Required.Always)]
        public CombatAssetStatWod[] UnitStatsInit;

        [Header("Profile")]
        [JsonProperty(PropertyName = "ProfileStatsAndBoosts", Required = Required.Always)]
        public ProfileStatsAndBoostsWod[] ProfileStatsAndBoosts;

        [Header("Formatters")]
        [JsonIgnore]
        public StatFormatter[] StatFormatters;

        public ValueStat GetGameConstantValueStat(long id)
        {
            // Linear search by id that returns the first match. When nothing matches, Array.Find
            // returns default(ValueStat).
            return System.Array.Find(GameVariables, (valueStat) => valueStat.Id == id);
        }

        public override bool IsAssetValid()
        {
            // No content checks are made; the asset always counts as valid.
            return true;
        }
    }
}
