/*
 * Moves, scales and rotates a target from one transform toward another over time, shaped by an
 * easing curve. Enabling resets progress to 0, applies the first frame and registers a per-frame
 * update; disabling unregisters it. Progress rises by deltaTime times _animSpeed and is clamped to
 * 1, so at speed 1 the move takes one second and then holds.
 */
namespace ElroRia.Millenium.Utils
{
    using ElroRia.Moonshots.Shared;
    using UnityEngine;

    public class AnimationUtil : MonoBehaviour
    {
        #region Private serialized fields

        [SerializeField]
        private GameObject _targetGameObject;

        [SerializeField]
        private Transform _initialTransform;

        [SerializeField]
        private Transform _targetTransform;

        [SerializeField]
        private AnimationCurve _easing;

        [SerializeField]
        private float _animSpeed = 1.0f;

        #endregion Private serialized fields

        #region Private fields

        private float _currentFrame;

        #endregion Private fields

        #region Unity event functions

        private void OnEnable()
        {
            _currentFrame = 0;
            ApplyFrame();
            UpdatesManager.AddUpdate(UpdateAnimation, this);
        }

        private void OnDisable()
        {
            UpdatesManager.RemoveUpdate(UpdateAnimation);
        }
        
        #endregion Unity event functions
        
        #region Update methods

        private void UpdateAnimation()
        {
            _currentFrame += Time.deltaTime * _animSpeed;
            _currentFrame = Mathf.Clamp01(_currentFrame);

            ApplyFrame();
        }

        #endregion Update methods

        #region Private methods

        private void ApplyFrame()
        {
            var timeSample = _easing.Evaluate(_currentFrame);

            // Blends linearly by the eased sample, e.g. a sample of 0.25 gives 75% start and 25%
            // target. Euler angles are blended per component, not by the shortest rotation.
            _targetGameObject.transform.position = (1 - timeSample) * _initialTransform.position + timeSample * _targetTransform.position;
            _targetGameObject.transform.localScale = (1 - timeSample) * _initialTransform.localScale + timeSample * _targetTransform.localScale;
            _targetGameObject.transform.eulerAngles = (1 - timeSample) * _initialTransform.eulerAngles + timeSample * _targetTransform.eulerAngles;
        }

        #endregion Private methods
    }
}
