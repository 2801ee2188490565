/*
 * Drives a list of RectTransforms with one serialized tween, lerping each with the same value. The
 * two lists are parallel: AddRectTransform appends a target and a snapshot of its state at the
 * same index, and ClearRectTransforms empties both, so Apply can pair them by index. The
 * per-component lerp is shared with RectTransformPositionTweener.Lerp.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    /// <summary>
    /// Tweens several RectTransforms between the tween's From and To states; each one keeps the
    /// state it had when added for the NaN values of a state.
    /// </summary>
    public class RectTransformsPositionTweener : TweenerMoonshots
    {
        [SerializeField]
        protected RectTransformPositionTween _tween;

        /// <summary>
        /// Index i here matches index i in _initialStates; only AddRectTransform and
        /// ClearRectTransforms change either list, so their counts stay equal.
        /// </summary>
        private readonly List<RectTransform> _rectTransforms = new List<RectTransform>();

        private readonly List<RectTransformPositionTween.State> _initialStates = new List<RectTransformPositionTween.State>();

        protected override TweenMoonshots BaseTween
        {
            get
            {
                if (_baseTween == null) _baseTween = _tween;
                return _baseTween;
            }
        }

        public void AddRectTransform(RectTransform rectTransform)
        {
            _rectTransforms.Add(rectTransform);
            // The snapshot is taken when the target is added, unlike the single tweener, which
            // captures at the first Apply. A transform added twice gets two entries and is written
            // twice per Apply.
            _initialStates.Add(new RectTransformPositionTween.State
            {
                AnchoredPosition = rectTransform.anchoredPosition,
                AnchorMin = rectTransform.anchorMin,
                AnchorMax = rectTransform.anchorMax,
                Pivot = rectTransform.pivot,
                SizeDelta = rectTransform.sizeDelta
            });
        }

        public void ClearRectTransforms()
        {
            _rectTransforms.Clear();
            _initialStates.Clear();
        }

        protected override void Apply(float value)
        {
            var from = _tween.From;
            var to = _tween.To;
            // With no targets the loop does nothing and only the base Apply runs.
            for (int i = 0; i < _rectTransforms.Count; i++)
            {
                var rectTransform = _rectTransforms[i];
                var initial = _initialStates[i];
                rectTransform.anchoredPosition = RectTransformPositionTweener.Lerp(rectTransform.anchoredPosition, initial.AnchoredPosition, from.AnchoredPosition, to.AnchoredPosition, value);
                rectTransform.anchorMin = RectTransformPositionTweener.Lerp(rectTransform.anchorMin, initial.AnchorMin, from.AnchorMin, to.AnchorMin, value);
                rectTransform.anchorMax = RectTransformPositionTweener.Lerp(rectTransform.anchorMax, initial.AnchorMax, from.AnchorMax, to.AnchorMax, value);
                rectTransform.pivot = RectTransformPositionTweener.Lerp(rectTransform.pivot, initial.Pivot, from.Pivot, to.Pivot, value);
                rectTransform.sizeDelta = RectTransformPositionTweener.Lerp(rectTransform.sizeDelta, initial.SizeDelta, from.SizeDelta, to.SizeDelta, value);
            }
            base.Apply(value);
        }
    }
}
