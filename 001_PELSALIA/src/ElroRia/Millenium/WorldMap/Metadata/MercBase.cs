/*
 * Holds the balancing data of a mercenary site read from JSON: level, lifetime, localisation key,
 * base type and optional reward and unit lists. BaseTypeEnum turns the raw base type string into
 * an enum value.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class MercBase : ItemWod
    {
        public enum MercBaseType
        {
            Unknown,
            MercenaryBase,
            MercenaryCamp
        }

        [JsonProperty("Level", Required = Required.Always)]
        public int Level;

        /// <summary>
        /// The JSON key LifeTimeSeconds fills this field, so the value is in seconds.
        /// </summary>
        [JsonProperty("LifeTimeSeconds", Required = Required.Always)]
        public long SpawnLength;

        /// <summary>
        /// AllowNull means the key must be present, but its value may be null.
        /// </summary>
        [JsonProperty("customLocalisationString", Required = Required.AllowNull)]
        public string LocalizationKey;

        [JsonProperty("BaseType", Required = Required.Always)]
        public string BaseType;

        [JsonProperty("FinalItemRewards", Required = Required.Default)]
        public List<FinalItemReward> FinalItemRewards;
        
        [JsonProperty("UnitAmounts", Required = Required.Default)]
        public List<UnitAmount> UnitAmounts;

        public MercBaseType BaseTypeEnum
        {
            get
            {
                const System.StringComparison caseInsensitive = System.StringComparison.InvariantCultureIgnoreCase;
                if (BaseType != null)
                {
                    // Matching ignores case, so "MERCCAMP" gives MercenaryCamp, while any other
                    // string, or null, falls through to Unknown.
                    if ("mercBase".Equals(BaseType, caseInsensitive)) return MercBaseType.MercenaryBase;
                    if ("mercCamp".Equals(BaseType, caseInsensitive)) return MercBaseType.MercenaryCamp;
                }
                return MercBaseType.Unknown;
            }
        }
    }
}
