/*
 * Completes a march speed-up in the tutorial: screens, dialogs and the info box are closed, the
 * existing march is read, the point where the speed-up happens is worked out, and an update with
 * the MarchSpeedupComplete reason is sent carrying the march in OnTheWayHome status with new speed
 * data. The calculation fills the fields that the update reads, so it must run first.
 */
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Serialization;

namespace PELSALIA.Millennium
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Tutorial/TutorialInstruction/SpeedUpShippingMarch")]
    public class SpeedUpShippingMarchTutorialInstruction : TutorialInstruction
    {
        [SerializeField] private SerializableMarch _march;
        
        /// <summary>
        /// Seconds the march still needs after the speed-up; this value sets both the new total
        /// duration and the new speed.
        /// </summary>
        [FormerlySerializedAs("Duration")] [SerializeField] private int _secondsLeft;
        
        [FormerlySerializedAs("Army")] [SerializeField] private List<SerializableQuantity> _army;
        
        [FormerlySerializedAs("SpaceportPosition")] [SerializeField] private SerializableTilePosition _spaceportPosition;
        
        [FormerlySerializedAs("PlayerBasePosition")] [SerializeField] private SerializableTilePosition _playerBasePosition;

        /// <summary>
        /// Scratch values filled on each Begin and read by the march update built right after.
        /// </summary>
        private long _secondsSinceStart;
        private int _totalDurationSeconds;
        private float _previousAverageSpeed;
        private float _currentUnitTilesPerHour;
        private WorldMapFloatSegment _currentSegment;
        
        public override void Begin()
        {
            EventsManager.SendEvent(new CloseAllScreens());
            EventsManager.SendEvent(new CloseActiveDialog());
            EventsManager.SendEvent(new CloseInfoBoxEvent());

            var marchSystem = Systems.Get<MarchSystem>();
            var march = CodeContract.RequireNotNull(marchSystem.GetMarch(_march.MarchId.Id));
            
            CalculatePointOfSpeedUp(march);
            
            _secondsSinceStart = march.DurationData.SecondsSinceStart;
            
            // The new march's version is one above the current march's version.
            var shippingMarch = new UpdatedMarch
            {
                Reason = MarchUpdateReason.MarchSpeedupComplete,
                March = _march.GetMarch(MarchStatus.OnTheWayHome, _army, _playerBasePosition, _spaceportPosition,
                    _secondsSinceStart, _totalDurationSeconds, march.Version + 1,
                    new SerializableMarch.SpeedUpOverrideData(_previousAverageSpeed, _currentUnitTilesPerHour,
                        _currentSegment)),
            };
            
            var shippingMarches = new List<UpdatedMarch> {shippingMarch};
            
            EventsManager.SendEvent(new ServerUpdateMarchesNoticeEvent().Set(shippingMarches, new List<RemovedMarch>()));
            End();
        }

        /// <summary>
        /// Finds where the march is now along its last segment and derives the speeds before and
        /// after the speed-up. For example, with origin to target 10 units and 30 of 120 seconds
        /// elapsed, t is 0.25 and the point lies 2.5 units out; the previous speed is 2.5 / 30 *
        /// 3600 = 300 per hour, and with _secondsLeft at 15 the remaining 7.5 units give 1800 per
        /// hour and a total of 45 seconds.
        /// </summary>
        private void CalculatePointOfSpeedUp(March march)
        {
            var worldMapSystem = Systems.Get<WorldMapSystem>();
            // The end point comes from the last segment, but the start point is the march's origin
            // position.
            var segment = march.MovementData.Segment.Last();

            var originGlobalPosition = worldMapSystem.GetGlobalPosition(march.MovementData.OriginPosition);
            var targetGlobalPosition = worldMapSystem.GetGlobalPosition(segment.RegionId, segment.Target.X,
                segment.Target.Y);

            // Vector3.Lerp clamps its fraction to 0..1, so elapsed time past the duration puts the
            // point on the target.
            var speedUpGlobalPosition = Vector3.Lerp(originGlobalPosition, targetGlobalPosition,
                march.DurationData.SecondsSinceStart / (float) march.DurationData.SecondsDuration);

            var originalHighSpeedDistance =
                Vector3.Distance(originGlobalPosition, speedUpGlobalPosition);
            var travelledDistance = Vector3.Distance(speedUpGlobalPosition, targetGlobalPosition);
            
            _totalDurationSeconds = (int)(march.DurationData.SecondsSinceStart + _secondsLeft);
            _previousAverageSpeed = (originalHighSpeedDistance / march.DurationData.SecondsSinceStart) * 3600;
            _currentUnitTilesPerHour = (travelledDistance / _secondsLeft) * 3600;
            
            // Converts the point back to fractional tile coordinates using its x and z components.
            var coordinatesFromGlobalPosition = worldMapSystem.GetCoordinatesFromGlobalPosition(speedUpGlobalPosition.x,
                speedUpGlobalPosition.z);

            // The new segment runs from the speed-up point to the original target, in the same
            // region.
            _currentSegment = new WorldMapFloatSegment
            {
                RegionId = segment.RegionId,
                Source = new TileFloatPosition
                {
                    X = coordinatesFromGlobalPosition.XFloat,
                    Y = coordinatesFromGlobalPosition.YFloat
                },
                Target = segment.Target
            };
        }
    }
}
