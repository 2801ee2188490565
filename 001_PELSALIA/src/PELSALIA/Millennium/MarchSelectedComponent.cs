/*
 * Shows a selection marker sprite tinted with the outline colour of the march's attribution,
 * pulses its alpha along an easing curve, and can stick to a followed transform. The per-frame
 * update is added on enable and removed on disable; it advances the curve and copies the followed
 * position.
 */
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium {
    [RequireComponent(typeof(SpriteRenderer))]
    public class MarchSelectedComponent : MonoBehaviour {
        [SerializeField] AttributionColors _attributionColors;
        [SerializeField]          float _animSpeed = 1f;
        [SerializeField] AnimationCurve _easing;

        SpriteRenderer _spriteRenderer;
        Attribution _attribution;
        float _currentFrame;
        Transform _followTransform;

        void Awake() {
            _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }

        void OnEnable() {
            _currentFrame = 0f;
            ApplyFrame();
            UpdatesManager.AddUpdate(OnUpdate, this);
            // This sets the whole outline colour, alpha included, after ApplyFrame has run, so the
            // curve's alpha only comes back on the next update.
            SetPlayerAttribution(_attribution);
        }

        void OnDisable() {
            UpdatesManager.RemoveUpdate(OnUpdate);
            _followTransform = null;
        }

        public void SetPlayerAttribution(Attribution attribution) {
            _attribution = attribution;
            var color = _attributionColors[attribution];
            if (color != null) {
                _spriteRenderer.color = color.ColorOutline;
            }
        }

        void OnUpdate() {
            // The frame value is seconds scaled by the anim speed. The curve's wrap mode decides
            // the alpha once the value passes the last key.
            _currentFrame += Time.deltaTime * _animSpeed;
            ApplyFrame();
            ApplyFollow();
        }

        void ApplyFollow() {
            if (_followTransform != null) {
                // A followed object that goes inactive is dropped, which leaves the marker where
                // it last was.
                if (!_followTransform.gameObject.activeInHierarchy) {
                    _followTransform = null;
                } else {
                    transform.position = _followTransform.position;
                }
            }
        }

        void ApplyFrame() {
            var alpha = _easing.Evaluate(_currentFrame);
            _spriteRenderer.color = _spriteRenderer.color.SetAlpha(alpha);
        }

        public void SetFollowTransform(Transform followTransform) {
            _followTransform = followTransform;
            ApplyFollow();
        }
    }
}
