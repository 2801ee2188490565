/*
 * Holds a weighting and a quality modification value; both keys are Required.Always, so a missing
 * one fails deserialization.
 */
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class VeinQualityModificationWod
    {
        [JsonProperty("Weighting", Required = Required.Always)]
        public int Weighting;

        [JsonProperty("VeinQualityModification", Required = Required.Always)]
        public int VeinQualityModification;
    }
}
