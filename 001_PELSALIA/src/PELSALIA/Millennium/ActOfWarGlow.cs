/*
 * Shows and pulses a glow image while IncomingAttacksChangedEvent reports at least one march. It
 * hides the image and restores its colour when the count is zero or the component is disabled.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using ElroRia.MoonshotsShared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ActOfWarGlow : MonoBehaviour
    {
        [SerializeField]
        private ImageMoonshots _image;
        [SerializeField]
        private ColorReference _animateColor;
        [SerializeField]
        private AnimationCurveAsset _animationCurve;
        [SerializeField]
        private float _flashSpeed = 1.0f;
        private Color _defaultColor;
        private float _lerp;
        private bool _lerping;

        public void OnEnable()
        {
            // Captured on every enable, before any pulsing has changed the colour.
            _defaultColor = _image.color;

            this.Listeners().Add<IncomingAttacksChangedEvent>(OnIncomingAttacksChangedEvent);
        }

        public void OnDisable()
        {
            StopLerping();

            this.Listeners().RemoveAll();
        }

        private void OnIncomingAttacksChangedEvent(IncomingAttacksChangedEvent eventData)
        {
            if (eventData.Marches.Count > 0)
            {
                StartLerping();
            }
            else
            {
                StopLerping();
            }
        }

        private void StartLerping()
        {
            if (!_lerping)
            {
                _lerping = true;
                _image.enabled = true;
                UpdatesManager.AddUpdate(LerpColor);
            }
        }

        /// <summary>
        /// Also serves as the reset path: the phase returns to 0, so the next start begins the
        /// curve from its start.
        /// </summary>
        private void StopLerping()
        {
            _lerping = false;
            _lerp = 0;
            _image.color = _defaultColor;
            _image.enabled = false;
            UpdatesManager.RemoveUpdate(LerpColor);
        }

        private void LerpColor()
        {
            _lerp += Time.deltaTime * _flashSpeed;
            _image.color = Color.Lerp(_defaultColor, _animateColor.Value, _animationCurve.Value.Evaluate(_lerp));
        }
    }
}
