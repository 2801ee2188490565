/*
 * Describes one timed path piece that follows a cubic Bezier curve from Source to Target, shaped
 * by two control points. GetDisplayAt maps the time linearly onto the curve parameter, clamped to
 * the ends. It returns the point, a heading taken from the curve's tangent and the stored state;
 * Reverse turns that heading by 180 degrees.
 */
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class MarchPathCurveCubic : IMarchPath
    {
          /// <summary>
          /// When set, 180 degrees is added to the reported angle, so the vehicle faces against its
          /// direction of travel.
          /// </summary>
          public bool Reverse;
          public Vector3 Control1;
          public Vector3 Control2;

          public MarchPathCurveCubic(Vector3 source, Vector3 control1, Vector3 control2, Vector3 target, double startTime, double endTime, MarchPathVehicleState state, bool reverse = false)
          {
              Source = source;
              Control1 = control1;
              Control2 = control2;
              Target = target;
              StartTime = startTime;
              EndTime = endTime;
              State = state;
              Reverse = reverse;
          }

          public Vector3 Source { get; set; }
          public Vector3 Target { get; set; }
          public double StartTime { get; set; }
          public double EndTime { get; set; }
          public MarchPathVehicleState State { get; set; }

          public void GetDisplayAt(double time, out Vector3 position, out float angle, out MarchPathVehicleState state)
          {
              // A zero or negative duration uses parameter 1, which reports the end point.
              // Example: start 10, end 20, time 15 gives 0.5.
              float distance = 1f;
              if (EndTime - StartTime > 0)
              {
                  distance = (float)((time - StartTime) / (EndTime - StartTime));
              }
              Vector3 firstDerivative;
              GetPoint(distance, Source, Control1, Control2, Target, out position, out firstDerivative);
              angle = MarchDisplayHelper.GetAngle(position, position + firstDerivative) + (Reverse ? 180 : 0);
              state = State;
          }

        // utility method for cubic bezier curve
          private static void GetPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, out Vector3 point, out Vector3 firstDerivative)
          {
            // Clamping holds the point at Source before StartTime and at Target after EndTime; the
            // derivative is the tangent used for the heading.
            t = Mathf.Clamp01(t);
            float oneMinusT = 1f - t;
            point = oneMinusT * oneMinusT * oneMinusT * p0 +
                3f * oneMinusT * oneMinusT * t * p1 +
                3f * oneMinusT * t * t * p2 +
                t * t * t * p3;
            firstDerivative =
              3f * oneMinusT * oneMinusT * (p1 - p0) +
                6f * oneMinusT * t * (p2 - p1) +
                3f * t * t * (p3 - p2);
          }
    }
}
