/*
 * Moves one RectTransform's anchored position, anchors, pivot and size delta between the From and
 * To states of a serialized tween. Each Apply lerps every component on its own. The current value,
 * the captured initial value and the From and To values are all passed to
 * TweenUtility.LerpIfNotNaN. The target is looked up lazily and can be replaced, and replacing it
 * drops the captured state.
 */
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    /// <summary>
    /// Tweens the RectTransform of its object between the tween's From and To states; a NaN value
    /// of a state is taken from the state the RectTransform had when first tweened.
    /// </summary>
    public class RectTransformPositionTweener : TweenerMoonshots
    {
        [SerializeField]
        protected RectTransformPositionTween _tween;

        /// <summary>
        /// Captured lazily by InitialState, so it reflects the RectTransform at the first Apply
        /// rather than at Awake.
        /// </summary>
        private RectTransformPositionTween.State _initialState;

        private RectTransform _rectTransform;

        private RectTransform RectTransform
        {
            get
            {
                // Looked up once and cached; SetRectTransform can replace it.
                if (_rectTransform == null) _rectTransform = GetComponent<RectTransform>();
                return _rectTransform;
            }
        }

        private RectTransformPositionTween.State InitialState
        {
            get
            {
                // Null until the first Apply, or after SetRectTransform, which forces a new
                // capture from the current target.
                if (_initialState == null)
                {
                    _initialState = new RectTransformPositionTween.State
                    {
                        AnchoredPosition = RectTransform.anchoredPosition,
                        AnchorMin = RectTransform.anchorMin,
                        AnchorMax = RectTransform.anchorMax,
                        Pivot = RectTransform.pivot,
                        SizeDelta = RectTransform.sizeDelta
                    };
                }
                return _initialState;
            }
        }

        /// <summary>
        /// Tweens the given RectTransform instead of the one of this object; its state is taken
        /// again at the next tween.
        /// </summary>
        public void SetRectTransform(RectTransform rectTransform)
        {
            _rectTransform = rectTransform;
            _initialState = null;
        }

        protected override TweenMoonshots BaseTween
        {
            get
            {
                // The base class's _baseTween is filled from the serialized tween on first access,
                // so the base works on the same tween object whose From and To this class reads.
                if (_baseTween == null) _baseTween = _tween;
                return _baseTween;
            }
        }

        protected override void Apply(float value)
        {
            // Read before any property is written, so a first capture sees the RectTransform as it
            // was before this tween changed it.
            var initial = InitialState;
            var from = _tween.From;
            var to = _tween.To;
            RectTransform.anchoredPosition = Lerp(RectTransform.anchoredPosition, initial.AnchoredPosition, from.AnchoredPosition, to.AnchoredPosition, value);
            RectTransform.anchorMin = Lerp(RectTransform.anchorMin, initial.AnchorMin, from.AnchorMin, to.AnchorMin, value);
            RectTransform.anchorMax = Lerp(RectTransform.anchorMax, initial.AnchorMax, from.AnchorMax, to.AnchorMax, value);
            RectTransform.pivot = Lerp(RectTransform.pivot, initial.Pivot, from.Pivot, to.Pivot, value);
            RectTransform.sizeDelta = Lerp(RectTransform.sizeDelta, initial.SizeDelta, from.SizeDelta, to.SizeDelta, value);
            base.Apply(value);
        }

        /// <summary>
        /// Internal and static so that RectTransformsPositionTweener can reuse it. Vector2 is a
        /// struct, so current is a copy: its x and y are changed through ref, and the result must
        /// be assigned back by the caller.
        /// </summary>
        internal static Vector2 Lerp(Vector2 current, Vector2 initial, Vector2 from, Vector2 to, float t)
        {
            TweenUtility.LerpIfNotNaN(ref current.x, initial.x, from.x, to.x, t);
            TweenUtility.LerpIfNotNaN(ref current.y, initial.y, from.y, to.y, t);
            return current;
        }
    }
}
