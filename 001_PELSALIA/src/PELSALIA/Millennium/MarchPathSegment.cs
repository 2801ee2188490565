/*
 * Straight-line path from Source to Target over StartTime to EndTime, with one fixed heading
 * computed when the endpoints are set.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchPathSegment : IMarchPath
    {
        public float Angle;

        public MarchPathSegment(MarchSegment segment, MarchPathVehicleState state = MarchPathVehicleState.Moving)
        {
            Set(segment.Source, segment.Target, segment.StartTime, segment.EndTime, state);
        }

        public MarchPathSegment(Vector3 source, Vector3 target,
            double startTime, double endTime, MarchPathVehicleState state = MarchPathVehicleState.Moving)
        {
            Set(source, target, startTime, endTime, state);
        }

        public Vector3 Source { get; set; }
        public Vector3 Target { get; set; }

        public double StartTime { get; set; }
        public double EndTime { get; set; }

        public MarchPathVehicleState State { get; set; }

        public MarchPathSegment Set(Vector3 source, Vector3 target, double startTime, double endTime,
            MarchPathVehicleState state = MarchPathVehicleState.Moving)
        {
            Source  = source;
            Target  = target;
            StartTime = startTime;
            EndTime   = endTime;
            State     = state;
            // Angle is only recomputed here, so assigning Source or Target directly leaves it
            // unchanged; from (0,0,0) to (10,0,0) it is 90.
            Angle     = MarchDisplayHelper.GetAngle(Source, Target);
            return this;
        }

        public void GetDisplayAt(double time, out Vector3 position, out float angle,
            out MarchPathVehicleState state)
        {
            var percentage = 1f; // percentage of the trip will be 100% if the time is equal or greater than the arrival time
            if (EndTime - StartTime > 0) percentage = (float) ((time - StartTime) / (EndTime - StartTime));

            // Vector3.Lerp clamps the fraction to 0..1, so times before StartTime give Source and
            // times after EndTime give Target; halfway from (0,0,0) to (10,0,0) gives (5,0,0).
            position    = Vector3.Lerp(Source, Target, percentage);
            angle       = Angle;
            state       = State;
        }
    }
}
