/*
 * Builds the on-screen path for a march vehicle that intercepts another march. On the way out, the
 * vehicle follows the march segments in straight pieces. It then curves off to an attack point
 * beside the target and holds there in the Attacking state until the march end time. On the way
 * back, it curves from its current or intercept position toward the base line and then follows the
 * remaining segments. GetPath sets the base and intercept points and the attack and deviation
 * distances before either path builder runs, and GetDeviationPath and GetAttackPoint read those
 * fields. Update aims and animates each frame, and OverrideTarget takes over the defender's
 * animator during the attack and releases it afterwards, including on Recycle.
 */
using ElroRia.Millenium.WorldMap;
using System;
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Marches;

namespace PELSALIA.Millennium
{
    /// <summary>
    /// Extends the moving vehicle display with an intercept animation; the base Update(March) calls
    /// the overridden GetPath, so the fields below are recomputed whenever the march data is
    /// refreshed.
    /// </summary>
    public class MarchDisplayVehicleAttack : MarchDisplayVehicleMove
    {
        /// <summary>
        /// Id of the march being attacked: taken from the march data when nonzero, otherwise copied
        /// from an attack display already tracked under this march's Id, and used to find the
        /// defender's display and position.
        /// </summary>
        public long TargetMarchId;

        // Calculate attack and deviation distances
        private float _attackDistance;          // Distance from battle, when start attack animation
        private float _deviationDistance;       // Distance from battle, when deviation to battle

        // Calculate control points
        private Vector3 _basePoint;             // Start(if going) or end(if returning) point
        private Vector3 _interceptPoint;        // End(if going) or start(if returning) point

        /// <summary>
        /// True while this vehicle has taken over the defender's animator, so Update can release it
        /// once the Attacking state ends.
        /// </summary>
        private bool _overridingTarget;

        public MarchDisplayVehicleAttack(
            March march, 
            Attribution attribution, 
            MarchDisplayPrefabs marchDisplayPrefabs,
            IMarchDisplayTracker marchDisplayTracker) : 
            base(march, marchDisplayPrefabs)
        {
            // The two-argument base constructor has an empty body here, so all setup happens in
            // this Init.
            Init(march, attribution, marchDisplayPrefabs, marchDisplayTracker);
        }

        public void Init(
            March march, 
            Attribution attribution,
            MarchDisplayPrefabs marchDisplayPrefabs, 
            IMarchDisplayTracker marchDisplayTracker)
        {
            // The target id must be known first: base Init ends by calling Update(march), which
            // builds the path through GetPath and GetAttackPoint, and both look up the defender by
            // TargetMarchId.
            GetTargetMarchId(march, marchDisplayTracker);
            base.Init(march, attribution, marchDisplayTracker);
        }

        // Gets time after some distance
        private double GetTimeAtDistance(List<MarchSegment> marchSegments, float distance, bool inverse)
        {
            // Walks the segments from the end when inverse is set, otherwise from the start,
            // adding each whole segment's travel time until the remaining distance falls inside
            // one segment; it then adds the partial time and stops. Example: segments of length 4
            // and 6 at speed 2, distance 5 forward: 4/2 = 2, 1 left, 1/2 = 0.5, total 2.5. A
            // distance longer than the whole route yields the full route time.
            double time = 0;
            int i = inverse ? marchSegments.Count - 1 : 0;
            while (inverse ? i >= 0 : i < marchSegments.Count)
            {
                float segmentDistance = Vector3.Distance(marchSegments[i].Source, marchSegments[i].Target);
                // Strict comparison: a distance equal to the segment length goes to the else
                // branch, adds exactly this segment's time and stops.
                if (segmentDistance < distance)
                {
                    time += segmentDistance / marchSegments[i].Speed;
                }
                else
                {
                    time += distance / marchSegments[i].Speed;
                    break;
                }
                distance -= segmentDistance;
                i += inverse ? -1 : 1;
            }

            return time;
        }

        // Cuts given march segments for time provided
        protected List<IMarchPath> GetStraightSegments(List<MarchSegment> marchSegments, double startTime, double endTime)
        {
            // Segments that end at or before startTime are skipped. The first overlapping segment
            // has its source moved forward by the elapsed time times its speed, and a segment
            // running past endTime has its target pulled back the same way. Example: a segment
            // from t=10 to t=20 at speed 1 with startTime 12 starts 2 units past its source.
            List<IMarchPath> straightSegments = new List<IMarchPath>();
            for (int i = 0; i < marchSegments.Count; i++)
            {
                MarchSegment marchSegment = marchSegments[i];
                if (startTime < marchSegment.EndTime)
                {
                    Vector3 source = marchSegment.Source;
                    double sourceTime = marchSegment.StartTime;
                    if (startTime > marchSegment.StartTime)     // start time is later than the segment source time
                    {
                        double travelTime = startTime - marchSegment.StartTime;
                        sourceTime = startTime;
                        source = marchSegment.Source + (marchSegment.Target - marchSegment.Source).normalized * (float)(travelTime * marchSegment.Speed);
                    }

                    Vector3 target = marchSegment.Target;
                    double targetTime = marchSegment.EndTime;
                    if (endTime < marchSegment.EndTime)         // end time is sooner than the segment target time
                    {
                        double travelTime = marchSegment.EndTime - endTime;
                        targetTime = endTime;
                        target = marchSegment.Target - (marchSegment.Target - marchSegment.Source).normalized * (float)(travelTime * marchSegment.Speed);
                    }

                    straightSegments.Add(new MarchPathSegment(source, target, sourceTime, targetTime, MarchPathVehicleState.Moving));
                }
                // The segment that runs past endTime has just been cut there, so nothing after it
                // is needed.
                if (marchSegment.EndTime > endTime)
                {
                    break;
                }
            }

            return straightSegments;
        }

        // Path deviation from point A to point B, deviation is done by moving both points to the nearest general direction
        // Deviation increases as magnitude of distance between A and B increases
        protected IMarchPath GetDeviationPath(Vector3 source, Vector3 target, double startTime, double endTime, MarchPathVehicleState state, bool reverse = false)
        {
            // Projects the source-to-target vector onto the line from source toward the intercept
            // point and places the cubic control points half that projection in from each end, so
            // the curve leaves and arrives along that line. Example: direction (4,0,3) with the
            // intercept along x gives projection (4,0,0), so the control points are source+(2,0,0)
            // and target-(2,0,0).
            Vector3 direction = target - source;
    
            // Get the projection
            Vector3 directionToFollow = _interceptPoint - source;
            Vector3 projection = Vector3.Dot(direction, directionToFollow) / Vector3.Dot(directionToFollow, directionToFollow) * directionToFollow;
            // When source sits on the intercept point, the projection divides zero by zero and
            // gives NaN. It then falls back to zero, which puts both control points on the
            // endpoints and turns the curve into a straight line.
            if (float.IsNaN(projection.x) || float.IsNaN(projection.y) || float.IsNaN(projection.y))
            {
                projection = Vector3.zero;
            }

            Vector3 control1 = source + projection * 0.5f;
            Vector3 control2 = target - projection * 0.5f;

            return new MarchPathCurveCubic(source, control1, control2, target, startTime, endTime, state, reverse);
        }

        // Get march vehicle path when going to the battle
        protected List<IMarchPath> GetAttackPath(List<MarchSegment> marchSegments)
        {
            // Times count backwards from EndTime: the attack hold lasts as long as travelling the
            // last _attackDistance takes. Example: EndTime 100, last segment speed 2, attack 4 and
            // deviation 10 give the attack point at 98 and the deviation point at 95.
            List<IMarchPath> attackPath = new List<IMarchPath>();

            double timeAtAttackPoint = EndTime - GetTimeAtDistance(marchSegments, _attackDistance, true);
            double timeAtDeviationPoint = EndTime - GetTimeAtDistance(marchSegments, _deviationDistance, true);
            Vector3 attackPoint = GetAttackPoint();

            // get straight path at the beginning
            attackPath.AddRange(GetStraightSegments(marchSegments, StartTime, timeAtDeviationPoint));

            // deviate to side
            Vector3 lastAttackPathPoint = attackPath.Count > 0 ? attackPath.Last().Target : VehiclePosition;
            // The curve starts where the last straight piece ended, or at the last sampled vehicle
            // position when there is none, so the path has no gap.
            attackPath.Add(GetDeviationPath(lastAttackPathPoint, attackPoint, timeAtDeviationPoint, timeAtAttackPoint, MarchPathVehicleState.MovingToAttackPoint, false));

            // create point at attack coordinates
            attackPath.Add(new MarchPathPoint(attackPoint, timeAtAttackPoint, EndTime, marchSegments.Last().Angle, MarchPathVehicleState.Attacking));

            return attackPath;
        }

        // Get march vehicle path when returning
        protected List<IMarchPath> GetReversePath(List<MarchSegment> marchSegments)
        {
            // Mirrors the attack path, with times counted forward from StartTime instead of back
            // from EndTime.
            List<IMarchPath> reversePath = new List<IMarchPath>();

            double timeAtAttackPoint = StartTime + GetTimeAtDistance(marchSegments, _attackDistance, false);
            double timeAtDeviationPoint = StartTime + GetTimeAtDistance(marchSegments, _deviationDistance, false);

            // Looks up the attack display tracked under this march's own Id; if it has a path, the
            // return starts from its current vehicle position, otherwise from the intercept point.
            MarchDisplayVehicleAttack target = MarchDisplayTracker.GetTrackable<MarchDisplayVehicleAttack>(Id);
            Vector3 targetPosition = (target != null && target.Path != null) ? target.VehiclePosition : _interceptPoint;

            // deviationPoint lies on the base-to-intercept line, _deviationDistance short of the
            // intercept. offsetVector points along that line with half the gap between the
            // deviation and attack distances as its length.
            Vector3 deviationPoint = _interceptPoint - (_interceptPoint - _basePoint).normalized * _deviationDistance;
            Vector3 offsetVector = (_interceptPoint - _basePoint).normalized * (_deviationDistance - _attackDistance) * 0.5f;
            float targetOffsetDistanceFactor = 0.2f;

            // Null when the defender's display is no longer tracked, which sends the path to the
            // single-curve branch.
            MarchDisplayVehicleMove targetMarch = GetTargetMarch(TargetMarchId, MarchDisplayTracker);
            // If bringing cargo and the target march is still there
            if (March.CargoData != null && targetMarch != null)
            {
                // With cargo and a live defender, the return is split in two curves. The first
                // runs back to the intercept point with the reverse flag set. Its control point is
                // pushed along the defender's heading by 0.2 of the attack distance. The second
                // runs from the intercept point out to the deviation point.
                Vector3 vehicleDirection = (targetMarch.Target - targetMarch.Origin).normalized * _attackDistance;
                Vector3 targetDestination = _interceptPoint;
                Vector3 deviationDestination = targetDestination + vehicleDirection * targetOffsetDistanceFactor;

                Vector3 attackPoint = _interceptPoint - (_interceptPoint - _basePoint).normalized * _attackDistance;
                // Control point just off the start position, backed off by 0.2 of offsetVector.
                Vector3 attackOutboundPoint = (targetPosition - offsetVector * targetOffsetDistanceFactor);

                reversePath.Add(new MarchPathCurveCubic(targetPosition, attackOutboundPoint, deviationDestination, targetDestination, StartTime, timeAtAttackPoint, MarchPathVehicleState.Reversing, true));
                reversePath.Add(new MarchPathCurveCubic(targetDestination, deviationDestination, attackPoint, deviationPoint, timeAtAttackPoint, timeAtDeviationPoint, MarchPathVehicleState.ReturningToDeviation, false));
            }
            else
            {
                // deviate back to general direction
                reversePath.Add(GetDeviationPath(targetPosition, deviationPoint, StartTime, timeAtDeviationPoint, MarchPathVehicleState.ReturningToDeviation, false));
            }

            // rest of the path is straight
            reversePath.AddRange(GetStraightSegments(marchSegments, timeAtDeviationPoint, EndTime));

            return reversePath;
        }

        /// <summary>
        /// Runs from the base Update(March) each time march data is refreshed and sets the shared
        /// fields before either builder reads them. On return the march segments run from the
        /// intercept back to base, so the endpoints swap: the base point becomes the last target
        /// and the intercept point the first source.
        /// </summary>
        protected override List<IMarchPath> GetPath(List<MarchSegment> marchSegments)
        {
            // attack
            _basePoint = Returning ? MarchSegments.Last().Target : MarchSegments[0].Source;
            _interceptPoint = Returning ? MarchSegments[0].Source : MarchSegments.Last().Target;

            float distance = Vector3.Distance(Origin, Target);
            // Short marches scale down: below the prefab deviation distance, the deviation
            // distance is the full origin-to-target distance and the attack distance is half of
            // it. Example: distance 6 gives attack 3 and deviation 6.
            if (distance >= MarchDisplayPrefabs.InterceptionDeviationAnimationDistance)
            {
                _attackDistance = MarchDisplayPrefabs.InterceptionAttackAnimationDistance;
                _deviationDistance = MarchDisplayPrefabs.InterceptionDeviationAnimationDistance;
            }
            else
            {
                _attackDistance = distance * 0.5f;
                _deviationDistance = distance;
            }
            
            return Returning ? GetReversePath(marchSegments) : GetAttackPath(marchSegments);
        }

        // Retrieve target vehicle's march id
        private void GetTargetMarchId(March march, IMarchDisplayTracker marchDisplayTracker)
        {
            // A zero id falls back to an already tracked attack display with the same Id; if none
            // exists, TargetMarchId keeps its current value.
            if(march.TargetMarchId != 0) {
                TargetMarchId = march.TargetMarchId;
            } else {
                MarchDisplayVehicleAttack trackable = marchDisplayTracker.GetTrackable<MarchDisplayVehicleAttack>(Id);
                if (trackable != null)
                {
                    TargetMarchId = trackable.TargetMarchId;
                }
            } 
        }

        // Get target vehicle by march id
        private MarchDisplayVehicleMove GetTargetMarch(long targetMarchId, IMarchDisplayTracker marchDisplayTracker)
        {
           return marchDisplayTracker.GetTrackable<MarchDisplayVehicleMove>(targetMarchId);
        }

        // Calculate point where attacker has to aim
        private Vector3 GetAttackPoint()
        {
            // Default attack point is in front of the defender
            Vector3 attackPoint = _interceptPoint - (_interceptPoint - _basePoint).normalized * _attackDistance;
            // With a tracked defender, the point is the intercept plus the defender's heading
            // rotated 90 degrees about the vertical axis, at attack distance. The sign of the
            // cross product puts it on the same side of that heading as the base point.
            MarchDisplayVehicleMove targetMarch = GetTargetMarch(TargetMarchId, MarchDisplayTracker);
            if (targetMarch != null)
            {
                Vector3 origin = targetMarch.Origin;
                Vector3 target = targetMarch.Target;
                // Available attack points are to the left and right of the target vehicle
                bool isLeft = Vector3.Cross(target - origin, _basePoint - origin).y < 0;
                Vector3 angle = new Vector3(0, 90, 0) * (isLeft ? -1 : 1);
                Vector3 distance = (target - origin).normalized * _attackDistance;

                // Actual attack point
                attackPoint = _interceptPoint + Quaternion.Euler(angle) * distance;
            }

            return attackPoint;
        }

        /// <summary>
        /// The base update runs first so that VehicleState matches the current time before the
        /// checks below read it.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (!Hidden)
            {
                // Cargo is reattached while returning if this vehicle has none; AddMarchCargo sets
                // CargoComponent, so this runs once per missing component.
                if ((VehicleState == MarchPathVehicleState.ReturningToDeviation || VehicleState == MarchPathVehicleState.ReturningToBase) && 
                    CargoComponent == null && March.CargoData != null)
                {
                    // When attack is over or attacked reinforcement, resets material
                    AddMarchCargo();
                }
                // Skipped while another attacker has taken over this vehicle's own animator.
                if (!AnimatorOverride)
                {
                    // When its time to attack, aim at the defending march
                    if (VehicleState == MarchPathVehicleState.Attacking)
                    {
                        // Get defender march last coordinates, if they exist
                        WorldMapCoordinates marchPos = MarchSystem.GetMarchPosition(TargetMarchId);
                        // Monster marches aim at the monster's last known map position and skip
                        // the aim when it is unknown; other march types aim at the intercept
                        // point.
                        if(March.MarchData.Type != MarchType.Monster || marchPos != null)
                        {
                            Vector3 aimTo = March.MarchData.Type == MarchType.Monster ? 
                                WorldMapSystem.GetGlobalPosition(marchPos) : _interceptPoint;

                            UpdateMarchVehicleAnimator(MarchDisplayPrefabs.AnimatorAttackTriggerId);
                            VehicleMilitaryComponent.AimAt(aimTo);
                            OverrideTarget(true);
                        }
                        // The Damaged check keeps the damaged bool and trigger from being set
                        // again every frame.
                        if (!Damaged)
                        {
                            UpdateMarchVehicleDamaged(true);
                        }
                    }
                    // When coming back, reset aim of defender
                    else if (_overridingTarget)
                    {
                        // Releases the defender once the state leaves Attacking; the flag becomes
                        // false, so this runs only once.
                        OverrideTarget(false);
                    }
                }
            }
        }

        // Make target vehicle reset animation and aim component if exists
        private void OverrideTarget(bool animatorOverride)
        {
            // The flag is set before the lookup, so the state clears even when the defender is
            // gone. When taking over, the defender switches to the attack trigger, aims at this
            // vehicle's smoothed position and is marked damaged. When releasing, only
            // AnimatorOverride is cleared, which lets the defender's own Update switch back to its
            // move trigger.
            MarchDisplayVehicleMove target = MarchDisplayTracker.GetTrackable<MarchDisplayVehicleMove>(TargetMarchId);
            _overridingTarget = animatorOverride;
            if (target != null)
            {
                target.AnimatorOverride = animatorOverride;
                if (animatorOverride)
                {
                    target.UpdateMarchVehicleAnimator(MarchDisplayPrefabs.AnimatorAttackTriggerId);
                    if (target.VehicleMilitaryComponent != null)
                    {
                        target.VehicleMilitaryComponent.AimAt(LerpedPosition);
                    }
                }
                if (animatorOverride && !target.Damaged)
                {
                    target.UpdateMarchVehicleDamaged(true);
                }
            }
        }

        public override void Recycle()
        {
           // Releases the defender before the base recycle drops this display's components and
           // tracker entry.
           OverrideTarget(false);
           base.Recycle();
        }
    }
}
