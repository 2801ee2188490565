/*
 * Metadata holding one target wod id, which the JSON must always supply.
 */
using Newtonsoft.Json;
using System;

namespace ElroRia.Moonshots.Millenium.Consumables.Metadata
{
    [Serializable]
    public sealed class ConsumableContentWod
    {
        [JsonProperty("TargetWodId", Required = Required.Always)]
        public int TargetWodId = 0;
    }
}
