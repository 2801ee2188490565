/*
 * Asset type for tweening a RectTransform's anchored position, anchors, pivot and size delta.
 * Every field of From and To starts as VECTOR2_NAN, for which TweenUtility.IsNaN returns true, so
 * each field counts as NaN until it is given a value.
 */
using System;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    [Serializable]
    [CreateAssetMenu(menuName = "Tween/RectTransformPosition")]
    public class RectTransformPositionTween : TweenMoonshots
    {
        public State From = new State();
        public State To = new State();

        [Serializable]
        public class State
        {
            public Vector2 AnchoredPosition = TweenUtility.VECTOR2_NAN;
            public Vector2 AnchorMin = TweenUtility.VECTOR2_NAN;
            public Vector2 AnchorMax = TweenUtility.VECTOR2_NAN;
            public Vector2 Pivot = TweenUtility.VECTOR2_NAN;
            public Vector2 SizeDelta = TweenUtility.VECTOR2_NAN;
        }
    }
}
