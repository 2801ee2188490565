/*
 * Base class for the tweeners: it advances a progression value on a coroutine and passes the asset
 * curve's output for that value to Apply every frame. Progression runs from -Delay through 0..1 to
 * 1 + BackwardDelay, and the parts outside 0..1 are delay time. Forward play uses the Duration,
 * Delay and Curve of the asset returned by BaseTween; backward play uses their Backward
 * counterparts. Subclasses supply BaseTween and override Apply to write the value into a
 * component, then call the base Apply for the optional update callback.
 */
using ElroRia.Moonshots.Shared;
using System;
using System.Collections;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public class TweenerMoonshots : PlayableMoonshots
    {
        private Action<float> _updateCallback;

        private MonoBehaviour _coroutiner;
        private Coroutine _coroutine;

        protected TweenMoonshots _baseTween;

        private float Value
        { get { return Curve.Evaluate(Progression); } }

        private AnimationCurve Curve
        { get { return IsForward ? BaseTween.Curve : BaseTween.BackwardCurve; } }

        /// <summary>
        /// Length of the 0..1 part alone; Duration below adds the delay.
        /// </summary>
        public float DurationWithoutDelay
        { get { return IsForward ? BaseTween.Duration : BaseTween.BackwardDuration; } }
       

        public override float Duration
        { get {return IsForward ? BaseTween.Duration + BaseTween.Delay : BaseTween.BackwardDuration + BaseTween.BackwardDelay;} }

		public float Delay
		{
			get
			{
				return IsForward ? BaseTween.Delay : BaseTween.BackwardDelay;
			}
		}

        public override float DelayProgression
        {
            get
            {
                // Fraction of the delay still to wait. Forward with Delay 0.5 and Progression
                // -0.25 gives -0.25 / -0.5 = 0.5; backward with BackwardDelay 0.4 and Progression
                // 1.2 gives 0.2 / 0.4 = 0.5. Inside 0..1 the result is 0.
                if (Progression < 0 && IsForward) return Progression / -BaseTween.Delay;
                else if (Progression > 1 && !IsForward) return Mathf.Max(((Progression - 1) / BaseTween.BackwardDelay), 0);
                else return 0;
            }
        }

        protected virtual TweenMoonshots BaseTween
        {
            get { return _baseTween; }
        }

        private MonoBehaviour Coroutiner
        {
            get
            {
                if (_coroutiner == null)
                    _coroutiner = Systems.Get<UpdatesSystem>();
                return _coroutiner;
            }
        }

        public PlayableMoonshots SetUpdateCallback(Action<float> updateCallback)
        {
           _updateCallback = updateCallback;
            return this;
        }
		
        public override PlayableMoonshots Resume(Action onComplete = null)
        {
            OnCompleteCallback = onComplete;
            IsPlaying = true;
            // Stopping first keeps a second Resume from leaving two coroutines advancing the same
            // progression.
            StopCoroutine();

            // Resuming from exactly the start (0 forward, 1 backward) rewinds without applying, so
            // the delay is played again.
            if (Mathf.Approximately(Progression, 0) && IsForward || Mathf.Approximately(Progression, 1) && !IsForward)
            Rewind(false);

            // A disabled tweener is marked as playing, but no coroutine starts.
            if (enabled)
                _coroutine = Coroutiner.StartCoroutine(UpdateCoroutine());
			return this;
        }

        protected virtual void Apply(float value)
        {
            if (_updateCallback != null) _updateCallback(value);
        }
		

		private IEnumerator UpdateCoroutine()
        {
			while (true)
			{
				Apply(Value);

				// At the end, the base UpdateWrapMode runs and one frame is yielded before time
				// advances again.
				if (ReachedEnd)
				{
					UpdateWrapMode();
					yield return null;
				}

				UpdateTime();
				yield return null;
			}
		}
		
		private void UpdateTime()
		{
			// Inside 0..1 time is scaled by the duration; outside it, time runs in seconds. With
			// Delay 0.5 and Duration 2, progression goes from -0.5 to 0 in 0.5 s and then from 0
			// to 1 in 2 s.
			var mul = Progression >= 0 && Progression <= 1 ? 1 / DurationWithoutDelay : 1;
            Progression += Time.deltaTime * (IsForward ? 1 : -1) * mul;
        }
		
        public override PlayableMoonshots Stop()
        {
           StopCoroutine();
           return base.Stop();
        }

        protected override void ClampTime01()
        {
            // Overshoot past the end is moved to the outer edge of the other direction's delay,
            // which is where Rewind would start that direction.
            if (Progression > 1 && IsForward) Progression = 1 + BaseTween.BackwardDelay;
            if (Progression < 0 && !IsForward) Progression = -BaseTween.Delay;
        }

        private bool ReachedEnd
        { get { return Progression >= 1 && IsForward || Progression <= 0 && !IsForward; } }

        public override PlayableMoonshots Rewind(bool applyValue = true)
        {
            // Forward starts at -Delay and backward at 1 + BackwardDelay, so each direction first
            // waits out its own delay.
            Progression = IsForward ? -Delay : 1 + Delay;
            if (applyValue) Apply(Value);
            return this;
        }

        private void StopCoroutine()
        {
            if (_coroutine != null)
            {
                var coroutiner = Coroutiner;
                // The host may be gone by this point, so it is checked before the coroutine is
                // stopped.
                if (coroutiner != null) coroutiner.StopCoroutine(_coroutine);
            }
        }

        private void OnDestroy()
        {
            StopCoroutine();
        }
    }

}
