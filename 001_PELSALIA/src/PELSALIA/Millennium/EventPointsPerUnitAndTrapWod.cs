/*
 * Points rule for one unit or trap, read through IPointsPerWod like the resource rule. Type is the
 * only optional key and takes the enum's zero value when absent. The properties are JsonIgnore'd
 * so that TargetWodId cannot collide with the field's identical JSON name and no value is
 * serialized twice.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace PELSALIA.Millennium
{
[System.Serializable]
public sealed class EventPointsPerUnitAndTrapWod : IPointsPerWod
{
    [SerializeField][JsonProperty(PropertyName = "TargetWodId", Required = Required.Always)]
    private int _targetWodId;

    [SerializeField][JsonProperty(PropertyName = "UnitAmount", Required = Required.Always)]
    private int _unitAmount;

    [SerializeField][JsonProperty(PropertyName = "PointsPerAmount", Required = Required.Always)]
    private double _pointsPerAmount;

    [SerializeField][JsonProperty(PropertyName = "Type", Required = Required.Default)]
    public EventUnitAndTrapType Type;

    [JsonIgnore]
    public int TargetWodId
    {
        get => _targetWodId;
        set => _targetWodId = value;
    }

    [JsonIgnore]
    public int WodAmount
    {
        // Exposes the field mapped to the UnitAmount key under the interface's amount name.
        get => _unitAmount;
        set => _unitAmount = value;
    }

    [JsonIgnore]
    public double PointsPerAmount
    {
        get => _pointsPerAmount;
        set => _pointsPerAmount = value;
    }
}
}
