/*
 * Floating action button that pulses while it is active. Each frame it advances a time value and
 * feeds it through three curves: glow colour, bracket colour, and bracket scale shrinking toward
 * zero. The defaults captured at initialization are restored when listeners are removed.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.WorldMap;
using ElroRia.MoonshotsShared;
using UnityEngine;
using UnityEngine.UI;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    public class ActOfWarButtonWidget : HudFloatingActionButtonDefault
    {
        [SerializeField]
        private ColorReference _animateColor;
        [SerializeField]
        private AnimationCurveAsset _glowColorAnimation;
        [SerializeField]
        private AnimationCurveAsset _bracketsColorAnimation;
        [SerializeField]
        private AnimationCurveAsset _bracketsScaleAnimation;
        [SerializeField]
        private float _flashSpeed = 1.0f;
        
        private Color _defaultGlowColor;
        private Color _defaultBracketsColor;
        private float _lerp;
        private Vector3 _defaultBracketsScale;
        /// <summary>
        /// Guards against registering Lerp with UpdatesManager more than once.
        /// </summary>
        private bool _lerping;

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Defaults must be captured before StartLerping, because StopLerping restores exactly
            // these values.
            _defaultGlowColor = _shadow.color;
            _defaultBracketsColor = _inlineIcon.color;
            _defaultBracketsScale = _inlineIcon.rectTransform.localScale;

            SetAction(Model.Action);

            StartLerping();
        }

        protected override void RemoveListeners()
        { 
            StopLerping();

            base.RemoveListeners();
        }

        private void StartLerping()
        {
            if (!_lerping)
            {
                _lerping = true;
                UpdatesManager.AddUpdate(Lerp);
            }
        }

        private void StopLerping()
        {
            _lerping = false;
            _lerp = 0;
            _shadow.color = _defaultGlowColor;
            _inlineIcon.color = _defaultBracketsColor;
            _inlineIcon.rectTransform.localScale = _defaultBracketsScale;
            UpdatesManager.RemoveUpdate(Lerp);
        }

        private void Lerp()
        {
            // _lerp grows without bound, so the curves' wrap modes decide whether the pulse
            // repeats or holds its end value.
            _lerp += Time.deltaTime * _flashSpeed;
            _shadow.color = Color.Lerp(_defaultGlowColor, _animateColor.Value, _glowColorAnimation.Value.Evaluate(_lerp));
            _inlineIcon.color = Color.Lerp(_defaultBracketsColor, _animateColor.Value, _bracketsColorAnimation.Value.Evaluate(_lerp));
            _inlineIcon.rectTransform.localScale = Vector3.Lerp(_defaultBracketsScale, Vector3.zero, _bracketsScaleAnimation.Value.Evaluate(_lerp));
        }
    }
}
