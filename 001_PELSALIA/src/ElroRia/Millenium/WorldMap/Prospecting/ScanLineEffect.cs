/*
 * Animates a scan ring that grows from the player base. Each fixed update advances time by _speed
 * and maps it through the easing curve to a progress value. That value scales the ring between
 * Initial and Target and fires queued callbacks whose threshold it has reached. Code callbacks
 * come from AddFrameCallback, and inspector callbacks are requeued on each enable. When progress
 * reaches 1, OnAnimationFinished is raised, then Reset clears it together with the pending code
 * callbacks.
 */
using System;
using System.Collections.Generic;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.Utils;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Events;

namespace ElroRia.Millenium.WorldMap.Prospecting
{
    public class ScanLineEffect : MonoBehaviour
    {
        [SerializeField]
        private float _speed = 1f;
        [Header("Tweekables")]
        [SerializeField]
        public float Initial;
        [SerializeField]
        public float Target;
        [SerializeField]
        private AnimationCurve _easing;
        [SerializeField]
        private UnityFrameCallback[] _unityFrameCallbacks;

        private float _currentTime;
        private WorldMapSystem _worldMapSystem;
        private readonly List<FrameCallback> _frameCallbacks = new List<FrameCallback>(0);
        private readonly List<UnityFrameCallback> _unityQueueCallbacks = new List<UnityFrameCallback>(0);
        public Action<ScanLineEffect> OnAnimationFinished;

        [Header("Internal References")]
        [SerializeField]
        [NotNull]
        private GameObject _growingEffect;

        class FrameCallback
        {
            public float Progress;
            public Action Callback;
        }

        [Serializable]
        class UnityFrameCallback
        {
            public float Progress;
            public UnityEvent Callback;
        }

        private void Awake()
        {
            ShaderHelper.ApplyShaders(gameObject);
            _worldMapSystem = Systems.Get<WorldMapSystem>();
        }

        /// <summary>
        /// Each enable restarts at time zero with the ring at Initial size on the player base, and
        /// requeues the inspector callbacks consumed by the previous run.
        /// </summary>
        private void OnEnable()
        {
            _currentTime = 0;
            UpdateGrowingEffect(0);
            transform.position = _worldMapSystem.PlayerBaseGlobalPosition;
            
            _unityQueueCallbacks.AddRange(_unityFrameCallbacks);
            UpdatesManager.AddFixedUpdate(UpdateEffect, this);
        }

        private void OnDisable()
        {
            _unityQueueCallbacks.Clear();
            UpdatesManager.RemoveFixedUpdate(UpdateEffect);
        }

        public void AddFrameCallback(float progress, Action callback)
        {
            _frameCallbacks.Add(new FrameCallback()
            {
                Progress = progress,
                Callback = callback
            });
        }

        /// <summary>
        /// Callbacks whose threshold is at or below the current progress fire once and are removed.
        /// The index advances only when nothing was removed, so no entry is skipped.
        /// </summary>
        private void UpdateFrameCallbacks(float frame)
        {
            int i = 0;
            while (i < _frameCallbacks.Count)
            {
                var callback = _frameCallbacks[i];
                if (frame >= callback.Progress)
                {
                    if (callback.Callback != null)
                    {
                        callback.Callback();
                    }
                    _frameCallbacks.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < _unityQueueCallbacks.Count)
            {
                var callback = _unityQueueCallbacks[i];
                var progress = callback.Progress;
                if(frame >= progress){
                    callback.Callback.Invoke();
                    _unityQueueCallbacks.RemoveAt(i);
                }
                else {
                    i++;
                }
            }
        }

        private void UpdateEffect()
        {
            // The eased value, not raw time, drives both scale and callbacks, so the curve decides
            // when each threshold is reached.
            _currentTime += Time.fixedDeltaTime * _speed;
            var percentage = _easing.Evaluate(_currentTime);

            UpdateGrowingEffect(percentage);
            // Callbacks run before the finish check, so on the last step the thresholds up to the
            // final value fire before OnAnimationFinished.
            UpdateFrameCallbacks(percentage);

            if (percentage >= 1f)
            {
                if (OnAnimationFinished != null)
                {
                    OnAnimationFinished(this);
                }

                Reset();
            }
        }
        private void UpdateGrowingEffect(float delta)
        {
            // Linear blend: with Initial 1, Target 7 and delta 0.5, the ring scale is 4.
            var size = Initial * (1 - delta) + Target * delta;
            _growingEffect.transform.localScale = new Vector3(size, size, 1.0f);
        }

        public void Reset()
        {
            OnAnimationFinished = null;
            _frameCallbacks.Clear();
        }
    }
}
