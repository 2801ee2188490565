/*
 * Asset holding the curve, duration and delay for forward playback, plus a separate curve,
 * duration and delay for backward playback.
 */
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public class TweenMoonshots: ScriptableObject
    {
        public AnimationCurve Curve;
        public float Duration, Delay;

        public AnimationCurve BackwardCurve;
        public float BackwardDuration, BackwardDelay;
    }
}
