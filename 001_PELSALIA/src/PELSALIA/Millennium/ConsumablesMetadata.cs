/*
 * Holds the consumable balancing tables as fourteen JSON-mapped arrays covering groups, content
 * types, items, peace shields, equipment tokens, march boosts, timed buffs, packs, time skips,
 * teleports and instant-buy mappings. Newtonsoft fills each field from the key named in its
 * JsonProperty, and Required.Always makes deserialization fail when a key is missing or null.
 * IsAssetValid then rejects the asset if any table is empty, so an array that is present but empty
 * passes JSON loading yet fails validation.
 */
using PELSALIA.Millennium.Consumables;
using ElroRia.Millenium.Balancing;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using System.Collections;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(fileName = "ConsumablesMetadata", menuName = "ScriptableObjects/Balancing/ConsumablesMetadata")]
    public class ConsumablesMetadata : JsonDataScriptable, IBalancingDataContainer
    {
        /// <summary>
        /// Private and without JsonProperty, so Newtonsoft ignores this field and _statModifiers;
        /// SerializeField keeps them as Unity editor references.
        /// </summary>
        [SerializeField, NotNull] private GameConfigScriptable _resourcesHolder;

        [SerializeField, NotNull] private StatsMetadata _statModifiers;

        [JsonProperty(PropertyName = "ConsumableGroups", Required = Required.Always)]
        public ConsumableGroupWod[] ConsumableGroups;

        [JsonProperty(PropertyName = "ConsumableContentTypes", Required = Required.Always)]
        public ConsumableTypeWod[] ConsumableContentTypes;

        [JsonProperty(PropertyName = "Consumables", Required = Required.Always)]
        public ConsumableWod[] Consumables;

        /// <summary>
        /// JSON keys differ from the C# names here and below, for example
        /// ConsumableBasePeaceShields feeds PeaceShields; renaming a field does not affect loading,
        /// but changing the key string does.
        /// </summary>
        [JsonProperty(PropertyName = "ConsumableBasePeaceShields", Required = Required.Always)]
        public BasePeaceShieldWod[] PeaceShields;

        [JsonProperty(PropertyName = "ConsumableEqDisassemblers", Required = Required.Always)]
        public EquipmentDisassembleTokenWod[] ConsumableEquipmentDisassemblers;

        [JsonProperty(PropertyName = "ConsumableEqInventoryExpands", Required = Required.Always)]
        public EquipmentInventoryExpandWod[] ConsumableEquipmentInventoryExpands;

        /// <summary>
        /// This key and several below start in lower case; when reading, Newtonsoft tries an exact
        /// key match first and then falls back to a case-insensitive one.
        /// </summary>
        [JsonProperty(PropertyName = "consumableActiveMarchBoosts", Required = Required.Always)]
        public ActiveMarchBoostWod[] ActiveMarchBoosts;

        [JsonProperty(PropertyName = "consumableTimedBuffs", Required = Required.Always)]
        public TimedBuffWod[] TimedBuffs;

        [JsonProperty(PropertyName = "consumablePacks", Required = Required.Always)]
        public PackWod[] Packs;

        [JsonProperty(PropertyName = "ConsumableTimeSkipTypes", Required = Required.Always)]
        public TimeSkipTypeWod[] TimeSkipTypes;

        [JsonProperty(PropertyName = "consumableTimeSkips", Required = Required.Always)]
        public TimeSkipWod[] TimeSkips;

        [JsonProperty(PropertyName = "consumableTeleportTypes", Required = Required.Always)]
        public TeleportWod[] TeleportTypes;

        [JsonProperty(PropertyName = "TimeSkipInstantBuyMappings", Required = Required.Always)]
        public TimeSkipInstantBuyMapping[] TimeSkipInstantBuyMappings;

        [JsonProperty(PropertyName = "ResourceInstantBuyMappings", Required = Required.Always)]
        public ResourceInstantBuyMapping[] ResourceInstantBuyMappings;

        public override bool IsAssetValid()
        {
            // The && chain stops at the first failing table: if Packs is an empty array, the
            // result is false and TimeSkipTypes onward are never inspected. Only emptiness is
            // checked, not the contents of the elements.
            return IsListValid(ConsumableGroups) &&
                   IsListValid(ConsumableContentTypes) &&
                   IsListValid(Consumables) &&
                   IsListValid(PeaceShields) &&
                   IsListValid(ConsumableEquipmentDisassemblers) &&
                   IsListValid(ConsumableEquipmentInventoryExpands) &&
                   IsListValid(ActiveMarchBoosts) &&
                   IsListValid(TimedBuffs) &&
                   IsListValid(Packs) &&
                   IsListValid(TimeSkipTypes) &&
                   IsListValid(TimeSkips) &&
                   IsListValid(TeleportTypes) &&
                   IsListValid(TimeSkipInstantBuyMappings) &&
                   IsListValid(ResourceInstantBuyMappings);
        }

        /// <summary>
        /// Arrays implement the non-generic ICollection, so every table field can be passed here;
        /// both null and Count 0 return false.
        /// </summary>
        private static bool IsListValid(ICollection toValidate)
        {
            return toValidate != null && toValidate.Count > 0;
        }
    }
}
