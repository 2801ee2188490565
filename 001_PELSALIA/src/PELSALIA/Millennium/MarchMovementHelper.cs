/*
 * Turns a march's movement data into timed straight segments and estimates march speeds and travel
 * times on the world map. Start pulls the systems it needs from the Systems registry and registers
 * this instance with MarchSystem, so the methods that use those fields need Start to have run.
 * GetMarchSegments chains segments in time, each with a start time, a per-second speed and a
 * computed end time. GetPosition walks those segments to find the one covering a given time and
 * interpolates along it. The MarchSetupModel overloads derive a planned march's tiles per hour
 * from stats, unit data and the beginner boost, and GetTravelTime turns that speed into seconds,
 * either as distance over speed or by solving for an interception with a moving target march.
 */
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;
using ElroRia.Millennium.Buffs;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// MarchMovementHelper to interpolate the position of a march along its direct (straight line) path by using float precision.
    /// </summary>
    public class MarchMovementHelper : MonoBehaviour
    {
        /// <summary>
        /// Stat id searched for among a live march's own stats in GetMarchTilesPerHour(March).
        /// </summary>
        [SerializeField] private WodIdAsset _activeMarchTilesPerHour;
        [SerializeField] private WodIdAsset _convoyTilesPerHour;
        [SerializeField] private WodIdAsset _scoutTilesPerHour;
        /// <summary>
        /// Game constant that multiplies the current speed to form the cap on the boosted speed in
        /// ApplyNewbieBoost.
        /// </summary>
        [SerializeField] private WodIdAsset _unitTilesPerHourInitMaxSpeedMultiplier;
        /// <summary>
        /// Game constant giving the share of (current speed minus default speed) that is added on
        /// top of that cap.
        /// </summary>
        [SerializeField] private WodIdAsset _shareOfUnitTilesPerHourBoostsAddedToMaxSpeed;
        
        // systems
        private MarchSystem _marchSystem;
        private WorldMapSystem _worldMapSystem;
        private UnitsSystem _unitsSystem;
        private MillenniumStatsSystem _statsSystem;
        private MillenniumBuffsSystem _buffsSystem;
        
        //------------------------------------------------------------------------------
        private void Start()
        {
            _unitsSystem = Systems.Get<UnitsSystem>();
            _worldMapSystem = Systems.Get<WorldMapSystem>();
            _statsSystem = Systems.Get<MillenniumStatsSystem>();
            _buffsSystem = Systems.Get<MillenniumBuffsSystem>();
            
            _marchSystem = Systems.Get<MarchSystem>();
            // The setup overloads call back into _marchSystem (IsDelivery, IsScout,
            // MarchSetupHelper), so none of them work before this registration.
            _marchSystem.SetHelper(this);
        }
        
        //------------------------------------------------------------------------------
        /// <summary>
        /// Collects all relevant informations to create the src and target segments of the whole march.
        /// </summary>
        //------------------------------------------------------------------------------
        public List<MarchSegment> GetMarchSegments(March march)
        {
            // Stays null, not empty, when there is no movement data or no segment; GetPosition
            // returns Vector3.zero for a null list.
            List<MarchSegment> segments = null;

            if (march.MovementData != null && march.MovementData.Segment != null && march.MovementData.Segment.Count > 0)
            {
                segments = new List<MarchSegment>();
                var worldMapSystem = Systems.Get<WorldMapSystem>();
                var currentTime = TimestampUtil.CurrentTime;
                // Tiles per hour read from the march's own stats; this is 0 when the stat is
                // absent.
                var marchTilesPerHour = GetMarchTilesPerHour(march);

                // get 1st segment to determine src + target start pos
                WorldMapFloatSegment segment = march.MovementData.Segment[0];

                // first when marching is interrupted by a raid, we get a previous segment
                if (march.MovementData.PreviousAverageSpeed > 0f)
                {
                    // A march interrupted by a raid first gets a leg from its origin to the first
                    // segment's source at the previous average speed. Multiplying by 0.00027777778
                    // (1/3600) converts per hour to per second, so 36 tiles per hour becomes 0.01
                    // per second.
                    AddSegment(ref segments,
                        worldMapSystem.GetGlobalPosition((WorldMapCoordinates)march.MovementData.OriginPosition),
                        worldMapSystem.GetGlobalPosition(segment.RegionId, segment.Source.X, segment.Source.Y),
                        currentTime - march.DurationData.SecondsSinceStart,
                        march.MovementData.PreviousAverageSpeed * 0.00027777778f);
                }

                // The first segment starts at the march's start time (now minus
                // SecondsSinceStart), or at the end of the raid leg if there is one. Every later
                // segment starts at the previous EndTime, so the times form one unbroken timeline.
                for (var i = 0; i < march.MovementData.Segment.Count; i++)
                {
                    segment = march.MovementData.Segment[i];
                    // A positive terrain modifier scales the base speed, and zero or a negative
                    // value counts as 1. For example, 20 tiles per hour with a modifier of 1.5
                    // gives 30 tiles per hour, or about 0.0083 per second.
                    var speed = marchTilesPerHour *
                                (segment.TerrainSpeedModifierOnSegment > 0
                                    ? segment.TerrainSpeedModifierOnSegment
                                    : 1f);
                    AddSegment(ref segments,
                        worldMapSystem.GetGlobalPosition(segment.RegionId, segment.Source.X, segment.Source.Y),
                        worldMapSystem.GetGlobalPosition(segment.RegionId, segment.Target.X, segment.Target.Y),
                        segments.Count > 0 ? segments.Last().EndTime : currentTime - march.DurationData.SecondsSinceStart,
                        speed * 0.00027777778f);
                }
            }

            return segments;
        }
        
        //------------------------------------------------------------------------------
        private void AddSegment(ref List<MarchSegment> segments, Vector3 source, Vector3 target,
            double startTime, double speed)
        {
            // EndTime is the start plus the travel time for the segment's length. A length of 5 at
            // 0.01 per second ends 500 seconds after the start. With a speed of 0 this double
            // division gives infinity, or NaN for a zero-length segment.
            segments.Add(
                new MarchSegment
                {
                    Source = source,
                    Target = target,
                    StartTime = startTime,
                    Speed = speed,
                    EndTime = startTime + (Vector3.Distance(source, target) / speed),
                    Angle = MarchDisplayHelper.GetAngle(source, target)
                });
        }

        //------------------------------------------------------------------------------
        /// <summary>
        /// Get current position by using the current time
        /// </summary>
        //------------------------------------------------------------------------------
        public Vector3 GetPosition(List<MarchSegment> segments)
        {
            // Index 0 makes the scan start at the first segment.
            return GetPosition(segments, TimestampUtil.CurrentTime, 0);
        }

        //------------------------------------------------------------------------------
        /// <summary>
        /// Get position by using the direct line segments.
        /// </summary>
        //------------------------------------------------------------------------------
        public Vector3 GetPosition(List<MarchSegment> segments, double time, int index)
        {
            var position = Vector3.zero;
            
            // OPTIMIZATION: cache the start index of the MarchSegments array implementation 
            if (segments != null && segments.Count > index)
            {
                // Skips the segments already finished at the given time but never moves past the
                // last one, so any time after the march ends still resolves on the last segment. A
                // larger starting index skips earlier segments without checking them.
                while (segments[index].EndTime <= time && index < segments.Count - 1)
                {
                    index++;
                }

                MarchSegment currentSegment = segments[index];
                var amount = 1f;
                if (currentSegment.EndTime - currentSegment.StartTime > 0)
                {
                    // Elapsed fraction of the segment. With start 100, end 200 and time 150 it is
                    // 0.5, the midpoint. The value is not clamped here, but Vector3.Lerp clamps it
                    // to 0..1, so earlier times give Source and later times give Target. A zero or
                    // negative duration keeps 1, which gives Target.
                    amount = (float)((time - currentSegment.StartTime) / (currentSegment.EndTime - currentSegment.StartTime));
                }

                position = Vector3.Lerp(currentSegment.Source, currentSegment.Target, amount);
            }

            return position;
        }
        
        //------------------------------------------------------------------------------
        public double GetMarchTilesPerHour(March march)
        {
            double tilesPerHour = 0;

            // The first matching stat wins; with no match the result stays 0.
            for (int i = 0; i < march.MarchData.MarchStats.Count; i++)
            {
                Stat stat = march.MarchData.MarchStats[i];
                if (stat.StatId == _activeMarchTilesPerHour.Id)
                {
                    tilesPerHour = stat.CurrentValue;
                    break;
                }
            }

            return tilesPerHour;
        }

        //------------------------------------------------------------------------------
        /// <summary>
        /// Takes an array of Unit (wodId -> amount) and get their tilesPerHour value.
        /// Note that unit without amount (0) are not counted
        /// </summary>
        //------------------------------------------------------------------------------
        public double GetMarchTilesPerHour(MarchSetupModel model)
        {
            // Starts at MaxValue so that Math.Min keeps the slowest candidate. If the march is
            // neither delivery nor scout and no unit has a positive amount, MaxValue is returned,
            // and GetTravelTime then yields 0.
            double tilesPerHour = Double.MaxValue;

            if (_marchSystem.IsDelivery(model.MarchType))
            {
                var value = GetUnitTilesPerHour(_convoyTilesPerHour.Id, model.HeroId != 0);
                // Delivery uses the deployment value (with or without hero). When that value is 0,
                // for example because the deployment data has not arrived yet, it falls back to
                // the stats system value.
                tilesPerHour = value > 0 ? value : _statsSystem.GetStatValueById(_convoyTilesPerHour.Id);
            }
            
            if (_marchSystem.IsScout(model.MarchType))
            {
                // Checked after delivery, so for a type matching both checks the scout value
                // overwrites the delivery one.
                tilesPerHour = _statsSystem.GetStatValueById(_scoutTilesPerHour.Id);
            }
            
            foreach (KeyValuePair<int, long> keyValue in model.Units)
            {
                if (keyValue.Value > 0)
                {
                    UnitWod wod = _unitsSystem.GetUnitWod(keyValue.Key);
                    // The slowest unit with a positive amount limits the speed. Having a hero
                    // chooses the deployment value, and missing deployment data yields 0 here,
                    // which pulls the minimum down to 0.
                    tilesPerHour = Math.Min(tilesPerHour, GetUnitTilesPerHour(wod.MarchTilesPerHourWodId, model.HeroId != 0));
                }
            }

            // Conquer marches never get the beginner boost.
            if (_buffsSystem.HasBeginnersBoost() && model.MarchType != MarchType.Conquer)
            {
                tilesPerHour = ApplyNewbieBoost(model, tilesPerHour);
            }

            return tilesPerHour;
        }

        //------------------------------------------------------------------------------
        private double GetUnitTilesPerHour(int unitTilesPerHourStatId, bool withHero)
        {
            DeploymentStatData deploymentStatData = _marchSystem.MarchSetupHelper.GetDeploymentStatData(unitTilesPerHourStatId);
            // Before the base's deployment info has come (a set-up's first opening) there is no value.
            return deploymentStatData == null ? 0 : withHero ? deploymentStatData.ValueWithHero : deploymentStatData.ValueWithoutHero;
        }
        
        //------------------------------------------------------------------------------
        public double ApplyNewbieBoost(MarchSetupModel model, double tilesPerHour)
        {
            StatsMetadata statsMetadata = Systems.Get<MillenniumStatsSystem>().StatsMetadata;
            double multiplierX = statsMetadata.GetGameConstantValueStat(_buffsSystem.Helper.NewbieBoostMarchGameConstantWodId.Id).Value;
            if (_marchSystem.IsDelivery(model.MarchType))
            {
                // Delivery marches use their own boost constant in place of the general march one.
                multiplierX = statsMetadata.GetGameConstantValueStat(_buffsSystem.Helper.NewbieBoostDeliveryMarchGameConstantWodId.Id).Value;
            }

            multiplierX = multiplierX * _buffsSystem.Helper.NewbieBoostMultiplier;

            double defaultTilesPerHour = GetDefaultMarchTilesPerHour(model);
            // Only the speed above the unboosted default counts here. With current 20, default 16
            // and a share of 0.5, this adds 2.
            double shareOfUnitTilesPerHourBoostAddedToMaxSpeed = (tilesPerHour - defaultTilesPerHour) * statsMetadata.GetGameConstantValueStat(_shareOfUnitTilesPerHourBoostsAddedToMaxSpeed.Id).Value;

            double defaultMaxTilesPerHourX = tilesPerHour * statsMetadata.GetGameConstantValueStat(_unitTilesPerHourInitMaxSpeedMultiplier.Id).Value + shareOfUnitTilesPerHourBoostAddedToMaxSpeed;

           
            // The boost is capped. Continuing the numbers above, an init max multiplier of 1.5
            // gives a cap of 20·1.5+2 = 32. With a boost factor of 2, min(40, 32) returns 32.
            return Math.Min(tilesPerHour * multiplierX, defaultMaxTilesPerHourX);
        }
      

        //------------------------------------------------------------------------------
        public double GetDefaultMarchTilesPerHour(MarchSetupModel model)
        {
            // Same selection rules as GetMarchTilesPerHour(MarchSetupModel), but using init values
            // only, with no deployment data, no hero and no boost, so it gives the baseline that
            // ApplyNewbieBoost compares against.
            double tilesPerHour = Double.MaxValue;

            if (_marchSystem.IsDelivery(model.MarchType))
            {
                tilesPerHour = _statsSystem.GetStatInitValueById(_convoyTilesPerHour.Id);
            }
            
            if (_marchSystem.IsScout(model.MarchType))
            {
                tilesPerHour = _statsSystem.GetStatInitValueById(_scoutTilesPerHour.Id);
            }
            
            foreach (KeyValuePair<int, long> keyValue in model.Units)
            {
                if (keyValue.Value > 0)
                {
                    UnitWod wod = _unitsSystem.GetUnitWod(keyValue.Key);
                    CombatAssetStatWod wodStat = _unitsSystem.GetUnitStatInitById(wod.MarchTilesPerHourWodId);
                    tilesPerHour = Math.Min(tilesPerHour, wodStat.Value);
                }
            }
            
            return tilesPerHour;
        }
        
        //------------------------------------------------------------------------------
        public double GetTravelTime(MarchSetupModel model)
        {
            double time = 0;
            double tilesPerHour = GetMarchTilesPerHour(model);
            // Excludes a zero speed and the MaxValue sentinel; in either case the returned time is
            // 0.
            if (tilesPerHour > 0 && tilesPerHour < float.MaxValue)
            {
                var targetMarch = _marchSystem.GetMarch(model.TargetMarchId);
                WorldMapCoordinates targetCoordinates = null;

                if (targetMarch != null)
                {
                    // A target march with movement and duration data is moving, so an interception
                    // is solved. Otherwise its current position serves as a fixed destination.
                    if ((targetMarch.MovementData != null) && (targetMarch.DurationData != null))
                    {
                        time = GetInterceptionTime(model);
                    }
                    else
                        targetCoordinates = _marchSystem.GetMarchPosition(targetMarch);
                }
                else
                {
                    // A target object's position takes precedence over the raw target coordinates.
                    targetCoordinates = model.Target != null ? (WorldMapCoordinates)model.Target.Position : model.TargetCoordinates;
                }

                if (targetCoordinates != null)
                {
                    // Converts distance in tiles at tiles per hour into seconds; 10 tiles at 20
                    // tiles per hour gives 1800.
                    time = _worldMapSystem.GetDistance(_worldMapSystem.PlayerBasePosition, targetCoordinates) * 3600f / tilesPerHour;
                }

                
            }
            
            return time;
        }


        //------------------------------------------------------------------------------
        public double GetInterceptionTime(MarchSetupModel model)
        {
            var targetMarch = _marchSystem.GetMarch(model.TargetMarchId);
            // tPosition is where the target march is heading and mPosition is where it is now.
            Vector2 tPosition = (Vector2)_marchSystem.GetTargetPosition(targetMarch);
            Vector2 mPosition = (Vector2)_marchSystem.GetMarchPosition(targetMarch);
            // The base position is shifted by 0.5 on both axes before being measured from.
            Vector2 playerBasePosition = (Vector2)_worldMapSystem.PlayerBasePosition + Vector2.one * 0.5f;

            Vector2 missingDistance = mPosition - playerBasePosition;
            // Points from the target's destination back toward its current position, opposite to
            // its travel.
            Vector2 direction = mPosition - tPosition;

            double modelSpeed = GetMarchTilesPerHour(model) * 0.00027777778f;
            // Remaining distance divided by remaining seconds. If no seconds remain, this gives
            // infinity.
            double targetSpeed = direction.magnitude / (targetMarch.DurationData.SecondsDuration - targetMarch.DurationData.SecondsSinceStart);

            double cosAngle = Vector2.Dot(missingDistance.normalized, direction.normalized);

            // Fallback: the time to reach the target's destination at our own speed. It is kept
            // when no root below qualifies.
            double interceptionTime = (tPosition - playerBasePosition).magnitude / modelSpeed;
            // Chasing - solve quadratic
            if (Math.Abs(modelSpeed - targetSpeed) > Mathf.Epsilon)
            {
                // Setting the target's position after t seconds, moving toward its destination, at
                // distance modelSpeed·t from the base gives (vm²−vt²)t² + 2·vt·|D|·cos·t − |D|² =
                // 0, where D is missingDistance.
                double a = (modelSpeed * modelSpeed) - (targetSpeed * targetSpeed);
                double b = 2 * targetSpeed * missingDistance.magnitude * cosAngle;
                double c = -(missingDistance.sqrMagnitude);

                double t1 = (-b - Math.Sqrt((b * b) - (4 * a * c))) / (2 * a);
                double t2 = (-b + Math.Sqrt((b * b) - (4 * a * c))) / (2 * a);

                // Takes the only positive root, or the smaller of two positive roots. A negative
                // discriminant makes both roots NaN, every comparison fails and the fallback
                // stays.
                if (t1 > 0 && t2 < 0)
                    interceptionTime = t1;
                else if (t2 > 0 && t1 < 0)
                    interceptionTime = t2;
                else if (t1 > 0 && t2 > 0) // both are branches are possible, take the smallest ETA
                    interceptionTime = Math.Min(t1, t2);
            }
            else if (cosAngle >= 0)
            {
                // With equal speeds the quadratic term drops out, leaving t = |D|/(2·cos·vm). A
                // target moving away (cos < 0) keeps the fallback, and cos = 0 makes this division
                // infinite.
                interceptionTime = missingDistance.magnitude / (2 * cosAngle * modelSpeed);
            }

            return interceptionTime;
        }

    }

}
