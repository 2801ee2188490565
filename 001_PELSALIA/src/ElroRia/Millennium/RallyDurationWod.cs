/*
 * Maps one JSON record of an Id, a NameId and a setup time in seconds; deserialization fails if
 * any of the three is missing.
 */
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;

namespace ElroRia.Millennium {
    [System.Serializable]
    public sealed class RallyDurationWod {
        [JsonProperty(PropertyName = "SecondsToSetUp", Required = Required.Always)]
        public int SecondsToSetUp;

        [JsonProperty(PropertyName = "NameId", Required = Required.Always)]
        public string NameId;

        [JsonProperty(PropertyName = "Id", Required = Required.Always)]
        public int Id;
    }
}
