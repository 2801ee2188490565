/*
 * Stationary path: the vehicle stays at one point with a fixed angle and state for the whole
 * interval.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchPathPoint : IMarchPath
    {
        public float Angle;

        public MarchPathPoint(Vector3 point, double startTime, double endTime, float angle, MarchPathVehicleState state)
        {
            Source     = Target = point;
            StartTime = startTime;
            EndTime   = endTime;
            Angle     = angle;
            State     = state;
        }

        public Vector3 Source { get; set; }
        public Vector3 Target { get; set; }

        public double StartTime { get; set; }
        public double EndTime   { get; set; }

        public MarchPathVehicleState State { get; set; }

        public void GetDisplayAt(double time, out Vector3 position, out float angle,
            out MarchPathVehicleState state)
        {
            // Time is ignored, so the same position, angle and state are returned before, during
            // and after the interval.
            position = Source;
            angle    = Angle;
            state    = State;
        }
    }
}
