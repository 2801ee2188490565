/*
 * Shakes a camera on ShakeCameraEvent, but only when the current game state is listed in
 * _gameStates. Each frame it offsets the camera by Perlin noise scaled per axis, moving it by the
 * change from the previous offset so other motion is kept and Reset can remove the shake exactly.
 * Event values override the serialized magnitude and duration.
 */
using System.Collections.Generic;
using PELSALIA.Millennium;
using ElroRia.Millenium.Scripts.Cameras.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.Cameras
{
    public class CameraShake : MonoBehaviour
    {
        [SerializeField] 
        private Camera _camera;
        
        [SerializeField] 
        private AnimationCurve _easing;
        
        [SerializeField] 
        private Vector3 _shakeMagnitude;
        
        [SerializeField]
        private float _shakeDuration = 1f;
        
        [SerializeField] 
        private List<GameStateEnum> _gameStates;

        /// <summary>
        /// Offset currently added to the camera; SetEffect moves by the difference from it.
        /// </summary>
        private Vector3 _previousShake;
        private float _currentTime;
        private Vector3 _magnitude;
        private float _duration;
        
        private void OnEnable()
        {
            AddListeners();
        }
        
        private void OnDisable()
        {
            RemoveListeners();
            // Removes any leftover offset from the camera and stops the frame update.
            Reset();
        }
        
        private void OnDestroy()
        {
            RemoveListeners();
            Reset();
        }

        private void AddListeners()
        {
            EventsManager.AddListener<ShakeCameraEvent>(OnShakeCameraEvent);
        }
        
        private void RemoveListeners()
        {
            EventsManager.RemoveListener<ShakeCameraEvent>(OnShakeCameraEvent);
        }

        private void OnShakeCameraEvent(ShakeCameraEvent eventData)
        {
            _magnitude = eventData.Magnitude ?? _shakeMagnitude;
            _duration = eventData.Duration ?? _shakeDuration;
            StartEffect();
        }

        private void StartEffect()
        {
            if (_gameStates.Contains(Systems.Get<IGameStateTrackingSystem>().GetCurrentGameState()))
            {
                // Resetting first removes the running shake's offset and update, so a new event
                // restarts the shake rather than stacking on it.
                Reset();
                UpdatesManager.AddUpdate(UpdateEffect);
            }
        }

        private void UpdateEffect()
        {
            _currentTime += Time.deltaTime;
            // Input runs from 0 at the start to 1 at _duration, e.g. duration 2 and 0.5 s elapsed
            // give 0.25; the shake ends only when the eased value reaches 1.
            var normTime = _easing.Evaluate(_currentTime / _duration);

            // Perlin noise is roughly 0 to 1, so each axis offset lies roughly between zero and
            // that axis's magnitude.
            SetEffect(new Vector3(Mathf.PerlinNoise(normTime, 0) * _magnitude.x, Mathf.PerlinNoise(0, normTime) * _magnitude.y, Mathf.PerlinNoise(normTime, normTime) * _magnitude.z));
            
            if (normTime >= 1f)
            {
                Reset();
            }
        }

        private void SetEffect(Vector3 shake)
        {
            var pos = shake - _previousShake;
            _previousShake = shake;
            _camera.transform.position += pos;
        } 
        
        public void Reset()
        {
            _currentTime = 0;
            SetEffect(Vector3.zero);
            UpdatesManager.RemoveUpdate(UpdateEffect);
        }
    }
}
