using System;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// A set of base slots unlocked together, only once every requirement in the shared list is
    /// met.
    /// </summary>
    [Serializable]
    public class MainBaseSlotGroup : ItemWod
    {
        /// <summary>
        /// Shared requirements for slot group to be on status to be used
        /// All requirements are cumulated
        /// </summary>
        [JsonProperty(PropertyName = "Requirements", Required = Required.Always)]
        public ActualRequirementWod[] Requirements;

        /// <summary>
        /// Group of slots
        /// </summary>
        [JsonProperty(PropertyName = "Slots", Required = Required.Always)]
        public TargetWod[] Slots;
    }
}
