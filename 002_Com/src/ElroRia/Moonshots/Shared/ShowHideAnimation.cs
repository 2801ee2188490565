/*
 * Fades a CanvasGroup's alpha toward 1 to show or 0 to hide, with one coroutine at a time. A new
 * Show, Hide or HideImmediate stops any running fade first, so the stopped fade's onComplete is
 * never called.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    /// <summary>
    /// Fades the object's CanvasGroup in and out over the duration; with no duration (or no
    /// CanvasGroup) showing and hiding complete at once.
    /// </summary>
    public class ShowHideAnimation : MonoBehaviour
    {
        [SerializeField]
        private float _duration;

        private Coroutine _running;

        public void HideImmediate()
        {
            StopRunning();
            SetAlpha(0f);
        }

        public void Show(Action onComplete)
        {
            Play(1f, onComplete);
        }

        public void Hide(Action onComplete)
        {
            Play(0f, onComplete);
        }

        private void Play(float targetAlpha, Action onComplete)
        {
            StopRunning();
            var canvasGroup = GetComponent<CanvasGroup>();
            // Sets the alpha at once and calls onComplete synchronously when there is no fade
            // time, no CanvasGroup, or the object is inactive, because a coroutine cannot start on
            // an inactive object.
            if (_duration <= 0f || canvasGroup == null || !isActiveAndEnabled)
            {
                SetAlpha(targetAlpha);
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            _running = StartCoroutine(Fade(canvasGroup, targetAlpha, onComplete));
        }

        private IEnumerator Fade(CanvasGroup canvasGroup, float targetAlpha, Action onComplete)
        {
            var startAlpha = canvasGroup.alpha;
            // Each frame lerps from the alpha the fade started at by elapsed/_duration. For
            // example, with _duration 0.5 and 0.1 s elapsed, a fade from 0 to 1 gives 0.2.
            for (float time = 0f; time < _duration; time += Time.deltaTime)
            {
                canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, time / _duration);
                yield return null;
            }
            // The loop ends before the final step, so this sets the exact target alpha.
            canvasGroup.alpha = targetAlpha;
            _running = null;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private void SetAlpha(float alpha)
        {
            var canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                canvasGroup.alpha = alpha;
            }
        }

        private void StopRunning()
        {
            if (_running != null)
            {
                StopCoroutine(_running);
                _running = null;
            }
        }
    }
}
