/*
 * Plain data for one leg of a march path: endpoints, time window, speed and angle.
 */
using UnityEngine;

namespace PELSALIA.Millennium {
    public class MarchSegment {
        public Vector3 Source;
        public Vector3 Target;
        public double    StartTime;
        public double    EndTime;
        public double    Speed;
        public float     Angle;
    }
}
