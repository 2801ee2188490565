/*
 * Defines two Json.NET-deserialized offer metadata records: one holds an offer's display
 * characteristics, and the other links a price id to a target offer entry. Fields marked
 * Required.Always make deserialization throw when their key is missing from the JSON.
 */
using System;
using ElroRia.Millenium.Balancing.Metadata;
using Newtonsoft.Json;

namespace ElroRia.Millenium.Payments.Metadata
{
    [Serializable]
    public class OfferCharacteristicWod : ItemWod
    {
        [JsonProperty(PropertyName = "OfferId", Required = Required.Always)]
        public string OfferId;
        [JsonProperty(PropertyName = "Order")]
        public int Order;
        [JsonProperty(PropertyName = "Category", Required = Required.Always)]
        public string Category;
        /// <summary>
        /// Keeps "Default" when the JSON omits the key, because the initializer runs before
        /// Json.NET fills fields.
        /// </summary>
        [JsonProperty(PropertyName = "Theme")]
        public string Theme = "Default";
    }

    [Serializable]
    public class OfferPriceWod : ItemWod
    {
        [JsonProperty(PropertyName = "TargetOfferWodId", Required = Required.Always)]
        public int TargetOfferWodId;
        [JsonProperty(PropertyName = "OfferPriceId", Required = Required.Always)]
        public int OfferPriceId;
        /// <summary>
        /// The JSON key differs from the field name, so renaming the field is safe but changing the
        /// key is not.
        /// </summary>
        [JsonProperty(PropertyName = "HighlightedObjectsInOfferForClient")]
        public TargetWod[] HighlightItems;
    }
}
