/*
 * Trap metadata. It adds the production-time id, read from the JSON key
 * ProductionTimeSecondsWodId, and returns it as the asset training-time id the base type requires.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace ElroRia.Millenium.Units.Metadata
{
    /// <summary>
    /// Class for Trap Metadata.
    /// </summary>
    [System.Serializable]
    public sealed class TrapWod : CombatAssetWod
    {
        [JsonProperty(PropertyName = "ProductionTimeSecondsWodId", Required = Required.Always)]
        public int ProductionTimeWodId;

        public TrapWod()
        {
        }

        public override int AssetTrainingTimeWodId => ProductionTimeWodId;
    }
}
