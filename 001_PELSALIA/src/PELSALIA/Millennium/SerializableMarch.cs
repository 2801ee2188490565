/*
 * Builds a March protobuf message from asset fields set in the inspector plus arguments given on
 * each call. GetMarch first derives one speed in tiles per hour. The march data gets that speed as
 * an extra public stat, and the movement data uses it as the default speed and as the base of the
 * maximum speed. WorldMapSystem resolves tile positions and AccountSystem supplies the player id,
 * and both are fetched from Systems at call time, so they must be registered before GetMarch runs.
 * A SpeedUpOverrideData argument replaces the computed speed, the single straight segment and the
 * zero previous average speed.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/SerializableObjects/March")]
    public class SerializableMarch : ScriptableObject
    {
        /// <summary>
        /// Values passed into GetMarch to replace what it would otherwise compute:
        /// CurrentUnitTilesPerHour becomes the speed, CurrentSegment becomes the only movement
        /// segment, and PreviousAverageSpeed is copied into the movement data.
        /// </summary>
        public class SpeedUpOverrideData
        {
            internal readonly float PreviousAverageSpeed;
            internal readonly float CurrentUnitTilesPerHour;
            internal readonly WorldMapFloatSegment CurrentSegment;

            public SpeedUpOverrideData(float previousAverageSpeed, float currentUnitTilesPerHour, WorldMapFloatSegment currentSegment)
            {
                PreviousAverageSpeed = previousAverageSpeed;
                CurrentUnitTilesPerHour = currentUnitTilesPerHour;
                CurrentSegment = currentSegment;
            }
        }

        /// <summary>
        /// Sentinel value for PlayerId, which CreateMarchData swaps for AccountSystem's player id.
        /// </summary>
        private const int   USE_OUR_OWN_PLAYER_ID = -1;
        private const int   DEFAULT_REGION_ID = 0;
        /// <summary>
        /// Added to each integer tile coordinate, so tile (4, 7) becomes the float position (4.5,
        /// 7.5) in the movement data.
        /// </summary>
        private const float TILE_FLOAT_OFFSET = 0.5f;
        /// <summary>
        /// MaxSpeed is the derived speed times this factor, so a speed of 20 tiles per hour allows
        /// up to 60.
        /// </summary>
        private const float MAX_SPEED_MULTIPLIER = 3f;

        [Header("March Data")]
        public WodIdAsset MarchId;
        public WodIdAsset CargoId;
        public WodIdAsset OwningBaseId;
        public MarchType MarchType;

        [Header("Public Stats")]
        [Tooltip("Public stats, visible to every player")]
        public List<SerializableQuantity> MarchStats;

        [Tooltip("WodId of march tiles per hour. The value for the stat is calculated based on its distance and duration")]
        public WodIdAsset MarchMovingSpeedWodId;

        [Header("Private Stats")]
        [Tooltip("Private coefficients of the stats, currently we don't really support these (should be floats)!")]
        public List<SerializableQuantity> MarchCoefStats;

        [Tooltip("Id of the player that owns the march, -1 to default to our player")]
        public long PlayerId = USE_OUR_OWN_PLAYER_ID;

        /// <summary>
        /// army, both positions, the MarchId, OwningBaseId and MarchMovingSpeedWodId assets, and
        /// the MarchStats and MarchCoefStats lists must all be non-null, because each is
        /// dereferenced. CargoId may be null. version is copied unchanged.
        /// </summary>
        public March GetMarch(MarchStatus marchStatus, List<SerializableQuantity> army, SerializableTilePosition sourcePosition, SerializableTilePosition targetPosition, long secondsSinceStart, int secondsDuration, int version = 0, SpeedUpOverrideData speedUpOverrideData = null)
        {
            // Computed once because CreateMarchData and CreateMovementData both need the same
            // speed.
            float marchTilesPerHour = CalculateTilesPerHour(sourcePosition, targetPosition, secondsDuration, speedUpOverrideData);

            return new March
            {
                Status        = marchStatus,
                MarchData     = CreateMarchData(army, marchTilesPerHour),
                DurationData  = CreateDurationData(secondsSinceStart, secondsDuration),
                MovementData  = CreateMovementData(sourcePosition, targetPosition, speedUpOverrideData, marchTilesPerHour),
                TargetWorldMapObjectId = Systems.Get<WorldMapSystem>().GetTileIndex(DEFAULT_REGION_ID, targetPosition.X, targetPosition.Y),
                Version       = version,
                CargoData     = CargoId == null ? null : new MarchCargoData { CargoId = CargoId.Id }
            };
        }

        /// <summary>
        /// Returns speed per hour from straight-line distance and duration. For example, a distance
        /// of 10 over 1800 seconds gives 10 / 1800 * 3600 = 20.
        /// </summary>
        private float CalculateTilesPerHour(SerializableTilePosition sourcePosition, SerializableTilePosition targetPosition, int secondsDuration, SpeedUpOverrideData speedUpOverrideData)
        {
            // With an override present, its speed is returned unchanged and the positions and
            // duration are ignored.
            if (speedUpOverrideData != null)
            {
                return speedUpOverrideData.CurrentUnitTilesPerHour;
            }

            var worldMapSystem = Systems.Get<WorldMapSystem>();
            var targetPos      = worldMapSystem.GetGlobalPosition(DEFAULT_REGION_ID, targetPosition.X, targetPosition.Y);
            var sourcePos      = worldMapSystem.GetGlobalPosition(DEFAULT_REGION_ID, sourcePosition.X, sourcePosition.Y);

            // Straight-line distance between the global positions of the two tiles, in whatever
            // units WorldMapSystem returns.
            float distance = Vector3.Distance(sourcePos, targetPos);

            // The float distance is divided by the int duration as floats, so a zero duration
            // gives infinity, or NaN when source and target are the same tile.
            return (distance / secondsDuration * 3600);
        }

        private MovementData CreateMovementData(SerializableTilePosition sourcePosition, SerializableTilePosition targetPosition, SpeedUpOverrideData speedUpOverrideData, float marchTilesPerHour)
        {
            TileFloatPosition origin    = new TileFloatPosition { X = sourcePosition.X + TILE_FLOAT_OFFSET, Y = sourcePosition.Y + TILE_FLOAT_OFFSET };
            TileFloatPosition destination = new TileFloatPosition { X = targetPosition.X + TILE_FLOAT_OFFSET, Y = targetPosition.Y + TILE_FLOAT_OFFSET };

            // Without an override, the march follows one straight segment from origin to
            // destination in region 0 with a terrain speed modifier of 0. With an override, its
            // segment is used instead, but OriginPosition below is still built from
            // sourcePosition.
            WorldMapFloatSegment segment                 = speedUpOverrideData != null ? speedUpOverrideData.CurrentSegment : new WorldMapFloatSegment { RegionId = DEFAULT_REGION_ID, Source = origin, Target = destination, TerrainSpeedModifierOnSegment = 0f };
            // With no override there is no earlier movement, so the previous average speed starts
            // at 0.
            float previousAverageSpeed = speedUpOverrideData != null ? speedUpOverrideData.PreviousAverageSpeed : 0f;

            MovementData movement = new MovementData
            {
                OriginPosition           = new WorldMapFloatPosition { RegionId = DEFAULT_REGION_ID, TileFloatPosition = origin },
                Segment                  = new List<WorldMapFloatSegment> { segment },
                PreviousAverageSpeed     = previousAverageSpeed,
                DefaultSpeed             = marchTilesPerHour,
                MaxSpeed                 = marchTilesPerHour * MAX_SPEED_MULTIPLIER
            };

            return movement;
        }

        private DurationData CreateDurationData(long secondsSinceStart, int secondsDuration)
        {
            DurationData durationData = new DurationData
            {
                SecondsSinceStart = secondsSinceStart,
                SecondsDuration   = secondsDuration
            };

            return durationData;
        }

        /// <summary>
        /// Assembles the march's ids, owner, type and stats, and places the converted army inside
        /// the private data.
        /// </summary>
        private MarchData CreateMarchData(List<SerializableQuantity> army, float marchTilesPerHour)
        {
            long owningPlayerId = PlayerId;
            if (owningPlayerId == USE_OUR_OWN_PLAYER_ID)
            {
                // Read from AccountSystem on every call instead of being stored in the asset.
                owningPlayerId = Systems.Get<AccountSystem>().PlayerId;
            }

            // The public stats get the derived speed as an extra entry, while the private
            // coefficient stats are copied from MarchCoefStats with nothing added.
            List<Stat> marchStats       = CreatePublicStats(marchTilesPerHour);
            List<Stat> marchCoefficients = CreatePrivateStats();
			
            MarchData md = new MarchData
            {
                Id           = MarchId.Id,
                OwningBaseId = OwningBaseId.Id,
                PlayerId     = owningPlayerId,
                Type         = MarchType,
                MarchStats   = marchStats,
                PrivateData  = new PrivateData
                {
                    MarchCoefStats = marchCoefficients,
                    Army           = new Com.Elroria.Millennium.Protobuf.Military.Army { Units = army.ToQuantityList() }
                }
            };

            return md;
        }

        private List<Stat> CreatePrivateStats()
        {
            return GetStatsFrom(MarchCoefStats);
        }

        private List<Stat> CreatePublicStats(float marchTilesPerHour)
        {
            List<Stat> marchStatList = GetStatsFrom(MarchStats);
            // The speed stat is appended after the configured stats, so it is always the last
            // entry. If MarchStats already holds the same id, both entries are kept.
            marchStatList.Add(new Stat { CurrentValue = marchTilesPerHour, StatId = MarchMovingSpeedWodId.Id });
            
            return marchStatList;
        }


        /// <summary>
        /// Copies each quantity into a Stat, with Amount as CurrentValue and the asset's Id as
        /// StatId, keeping the order. An empty list gives an empty result.
        /// </summary>
        private static List<Stat> GetStatsFrom(IList<SerializableQuantity> serializableStatList)
        {
            List<Stat> resultStatList = new List<Stat>(serializableStatList.Count);
            for (int idx = 0; idx < serializableStatList.Count; idx++)
            {
                SerializableQuantity serializableStat = serializableStatList[idx];
                resultStatList.Add(new Stat { CurrentValue = serializableStat.Amount, StatId = serializableStat.WodId.Id });
            }

            return resultStatList;
        }
    }
}
