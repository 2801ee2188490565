/*
 * Points rule for one resource. It implements IPointsPerWod, so resource rules and unit-and-trap
 * rules can be read through the same members. The private fields carry both JSON and Unity
 * serialization. The properties are JsonIgnore'd because TargetWodId would otherwise clash with
 * the field's identical JSON name, and the other two values would be written a second time.
 */
using Newtonsoft.Json;
using ElroRia.Millenium.Balancing.Metadata;
using UnityEngine;

namespace PELSALIA.Millennium
{
[System.Serializable]
public sealed class EventPointsPerResourceWod : IPointsPerWod
{
    [SerializeField][JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
    private int _targetWodId;

    [SerializeField][JsonProperty(PropertyName = "ResourceAmount", Required = Required.Always)]
    private int _resourceAmount;

    [SerializeField][JsonProperty(PropertyName = "PointsPerAmount", Required = Required.Always)] 
    private double _pointsPerAmount;

    [JsonIgnore] 
    public int TargetWodId
    {
        get => _targetWodId;
        set => _targetWodId = value;
    }

    /// <summary>
    /// Exposes the field mapped to the ResourceAmount key under the interface's name.
    /// </summary>
    [JsonIgnore]
    public int WodAmount
    {
        get => _resourceAmount;
        set => _resourceAmount = value;
    }

    [JsonIgnore]
    public double PointsPerAmount
    {
        get => _pointsPerAmount;
        set => _pointsPerAmount = value;
    }
}
}
