/*
 * Pairs a purchase count with a list of item costs; without JsonProperty attributes, Json.NET
 * binds these fields by name.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.WorldMap.Metadata
{
    [System.Serializable]
    public class ReScanCosts : ItemWod
    {
        public int NumberOfPurchase;  
        public List<QuantityItemWod> Costs;
    }
}
