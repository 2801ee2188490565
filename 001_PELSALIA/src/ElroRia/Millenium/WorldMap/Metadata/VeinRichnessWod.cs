/*
 * Links a vein richness value to a list of weighted quality modifications, each a
 * VeinQualityModificationWod, and to the ids of a Gaussian shift entry and a maximum modification
 * quality entry.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public sealed class VeinRichnessWod : ItemWod
    {
        [JsonProperty("Richness")]
        public int Richness;
        [JsonProperty("VeinQualityModification")]
        public List<VeinQualityModificationWod> VeinQualityModification;
        [JsonProperty("veinQualityModificationGaussianShiftWodId")]
        public int VeinQualityModificationGaussianShiftWodId;
        [JsonProperty("veinMaxModificationQualityWodId")]
        public int VeinMaxModificationQualityWodId;
    }
}
