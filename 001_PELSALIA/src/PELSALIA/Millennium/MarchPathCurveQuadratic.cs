/*
 * Quadratic Bézier path for a march vehicle: its position and heading at a given time come from
 * the curve through Source, Control and Target, spread over StartTime to EndTime.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchPathCurveQuadratic : IMarchPath
    {
        public MarchPathCurveQuadratic(Vector3 source, Vector3 control, Vector3 target, double startTime,
            double endTime, MarchPathVehicleState state, bool reverse = false)
        {
            Source     = source;
            Control    = control;
            Target     = target;
            StartTime  = startTime;
            EndTime    = endTime;
            State      = state;
            Reverse    = reverse;
        }

        public bool Reverse;

        public Vector3 Source { get; set; }
        public Vector3 Control;
        public Vector3 Target { get; set; }

        public double StartTime { get; set; }
        public double EndTime   { get; set; }

        public MarchPathVehicleState State { get; set; }

        public void GetDisplayAt(double time, out Vector3 position, out float angle,
            out MarchPathVehicleState state)
        {
            var percentage = 1f;
            // A zero or negative duration leaves percentage at 1, which places the vehicle at
            // Target; times outside the range are clamped inside GetPoint.
            if (EndTime - StartTime > 0) percentage = (float) ((time - StartTime) / (EndTime - StartTime));

            GetPoint(percentage, Source, Control, Target, out position, out Vector3 firstDerivative);
            // The heading follows the curve's tangent, and Reverse adds 180 degrees so the vehicle
            // faces backwards along it.
            angle = MarchDisplayHelper.GetAngle(position, position + firstDerivative) + (Reverse ? 180 : 0);
            // Reports the stored State.
            state = State;
        }

        public static void GetPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, out Vector3 point, out Vector3 firstDerivative)
        {
            // At t = 0.5 the point is 0.25·p0 + 0.5·p1 + 0.25·p2; with p0 (0,0,0), p1 (5,0,5) and
            // p2 (10,0,0) that is (5,0,2.5), and the derivative (10,0,0) gives a heading of 90.
            t = Mathf.Clamp01(t);
            var oneMinusT = 1f - t;
            point           = oneMinusT * oneMinusT * p0 + 2f * oneMinusT * t * p1 + t * t * p2;
            firstDerivative = 2f * (1f - t) * (p1 - p0) + 2f * t * (p2 - p1);
        }
    }
}
