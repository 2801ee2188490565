/*
 * Drives a CanvasGroup's alpha from a CanvasGroupAlphaTween asset as the tweener's progression
 * advances. Each Apply blends between the asset's From and To alpha, using the curve value as the
 * blend factor, and then fires the base update callback. The alpha found on first use is cached
 * and replaces whichever end is NaN.
 */
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public class CanvasGroupAlphaTweener : TweenerMoonshots
    {
        [SerializeField]
        private CanvasGroupAlphaTween _tween;

        private CanvasGroupAlphaTween.State _initializeState;
        private CanvasGroup _canvasGroup;

        private CanvasGroup CanvasGroup
        {
            get
            {
                if (_canvasGroup == null) _canvasGroup = GetComponent<CanvasGroup>();
                return _canvasGroup;
            }
        }

        public CanvasGroupAlphaTween.State InitialState
        {
            get
            {
                if (_initializeState == null)
                    _initializeState = new CanvasGroupAlphaTween.State { Alpha = CanvasGroup.alpha };
                return _initializeState;
            }
        }

        public CanvasGroupAlphaTween Tween
        {
            get { return _tween; }
            // Keeping _baseTween in step means timing and curves come from the newly assigned
            // asset, not from the previous one.
            set { _tween = value; _baseTween = value; }
        }

        protected override TweenMoonshots BaseTween
        {
            get
            {
                // Falls back to the serialized asset when no tween was assigned through the
                // setter.
                if (_baseTween == null) _baseTween = _tween;
                return _baseTween;
            }
        }

        protected override void Apply(float value)
        {
            var lerped = CanvasGroup.alpha;
            if (TweenUtility.LerpIfNotNaN(ref lerped, InitialState.Alpha, _tween.From.Alpha, _tween.To.Alpha, value))
                CanvasGroup.alpha = lerped;
            base.Apply(value);
        }
    }
}
