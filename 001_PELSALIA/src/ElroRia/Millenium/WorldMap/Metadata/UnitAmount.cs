/*
 * Holds a Lower and an Upper long bound for the unit with id TargetWodId; unlike the ItemWod
 * entries, it is a plain class.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public class UnitAmount
    {
        [JsonProperty("TargetWodId", Required = Required.Default)]
        public int TargetWodId;

        [JsonProperty("Lower", Required = Required.Default)]
        public long Lower;

        [JsonProperty("Upper", Required = Required.Default)]
        public long Upper;
    }
}
