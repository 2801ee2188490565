/*
 * Abstract purchasable item whose alliance catalog costs are loaded as concrete QuantityItemWod
 * entries and exposed through the shared IQuantityItemWod interface.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Moonshots.Shared;
using Newtonsoft.Json;
using UnityEngine;
using IQuantityItemWod = ElroRia.Moonshots.Shared.IQuantityItemWod;

namespace ElroRia.Millenium.Consumables.Metadata
{
    [Serializable]
    public abstract class AllianceCatalogCostWod : ItemWod, IPurchaseWod
    {
        [JsonProperty("AllianceCatalogCosts"), SerializeField]
        private System.Collections.Generic.List<QuantityItemWod> _costs;

        private System.Collections.Generic.List<IQuantityItemWod> _genericCosts;

        [JsonIgnore]
        public System.Collections.Generic.List<IQuantityItemWod> Costs
        {
            // Converted on first access and cached, so later edits to _costs do not show up here;
            // a null _costs makes the ConvertAll call throw.
            get { return _genericCosts ?? (_genericCosts = _costs.ConvertAll<IQuantityItemWod>(original => original)); }
        }
    }
}
