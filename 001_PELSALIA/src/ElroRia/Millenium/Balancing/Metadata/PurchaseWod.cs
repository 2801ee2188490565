/*
 * Abstract item that carries a list of costs, each a resource id with a quantity.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElroRia.Millenium.Balancing.Metadata
{
    public abstract class PurchaseWod : ItemWod, IPurchaseWod
    {
        [JsonProperty(PropertyName = "Costs")]
        [SerializeField]
        [FormerlySerializedAs("Costs")]
        private List<QuantityItemWod> _costs;

        /// <summary>
        /// Cache filled on the first read of Costs; later changes to _costs are not reflected. If
        /// _costs is null, that first read throws.
        /// </summary>
        private List<IQuantityItemWod> _genericCosts;
        [JsonIgnore]
        public List<IQuantityItemWod> Costs { get { return _genericCosts ?? (_genericCosts = _costs.ConvertAll<IQuantityItemWod>(original => original)); } }
    }
}
