/*
 * Booster rule for one event, with every field required. It links a purchase price point to a
 * booster coefficient for the event named by TargetEventCharacteristicWodId.
 */
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;

namespace PELSALIA.Millennium
{
[System.Serializable]
public sealed class EventBoosterRulesWod : ItemWod
{
    [JsonProperty(PropertyName = "TargetEventCharacteristicWodId", Required = Required.Always)]
    public int TargetEventCharacteristicWodId;

    [JsonProperty(PropertyName = "PurchasePricePointBought", Required = Required.Always)]
    public int PurchasePricePointBought;

    /// <summary>
    /// A float, while the point rates elsewhere in these records are doubles.
    /// </summary>
    [JsonProperty(PropertyName = "BoosterCoeficient", Required = Required.Always)]
    public float BoosterCoeficient;
}
}
