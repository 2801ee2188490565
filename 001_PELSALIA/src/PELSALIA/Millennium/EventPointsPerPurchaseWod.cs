/*
 * Maps a purchase price id to the points it grants. Both values are required, and both Newtonsoft
 * and Unity serialize them.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
[System.Serializable]
public sealed class EventPointsPerPurchaseWod
{
    [SerializeField][JsonProperty(PropertyName = "PriceId", Required = Required.Always)] public int PriceId;

    [SerializeField][JsonProperty(PropertyName = "Points", Required = Required.Always)] public int Points;
}
}
