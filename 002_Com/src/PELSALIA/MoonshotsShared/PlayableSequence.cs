/*
 * Plays the children of Playables one after another, forwards from the first or backwards from the
 * last. Rewind sets the start index according to direction, and Resume starts the current child.
 * Each child's completion moves the index one step and starts the next child, until the index
 * leaves the list and the sequence's own completion runs. Progression spreads the children evenly
 * over 0..1, while Duration sums their durations.
 */
using System;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public class PlayableSequence : PlayableControlFlow
    {
        private int _currentIndex;

        public override float Progression
        { get
            {
                if (Playables.Count == 0) return 0;

                var extent = 1f / Playables.Count;
                // Each child takes an equal share whatever its length. With 4 children, index 2
                // and the child at 0.5, extent is 0.25 and the result is 2*0.25 + 0.5*0.25 =
                // 0.625.
                return _currentIndex * extent + Mathf.Clamp01(Playables[_currentIndex].Progression) * extent;
            } 
        }

		public override float DelayProgression
		{
			get
			{
				return Playables.Count > 0 ? Playables[_currentIndex].DelayProgression : 0;
			}
		}
        public override float Duration 
        { 
            get
            {
                float totalDuration = 0f;

                Playables.ForEach(playable =>
                {
                    totalDuration += playable.Duration;
                });
                
                return totalDuration;
            } 
        }

        public override PlayableMoonshots Rewind(bool applyValue = true)
        {
            // Backward playback starts from the last child so that the sequence runs in reverse
            // order.
            _currentIndex = IsForward ? 0 : Playables.Count - 1;
            return base.Rewind(applyValue);
        }

        public override PlayableMoonshots Resume(Action onComplete = null)
        {
            OnCompleteCallback = onComplete;
            if (Playables.Count > 0) ResumeNext();
            var result = base.Resume(onComplete);
            // An empty sequence finishes immediately instead of waiting for a child callback.
            if (Playables.Count == 0) OnComplete();
            return result;
        }

        private void ResumeNext()
        {
            if (IsForward)
            {
                if (_playMode == PlayMode.Play) Playables[_currentIndex].Play(OnSegmentComplete);
                else Playables[_currentIndex].ResumeForward(OnSegmentComplete);
            }
            else
            {
                if (_playMode == PlayMode.Play) Playables[_currentIndex].PlayBackward(OnSegmentComplete);
                else Playables[_currentIndex].ResumeBackward(OnSegmentComplete);
            }
        }

        private void OnSegmentComplete()
        {
            _currentIndex += IsForward ? 1 : -1;

            // Stepping past either end clamps the index back onto the child at that end, so
            // Progression can still index the list, and then completes the sequence.
            if (_currentIndex < 0)
            {
                _currentIndex = 0;
                OnComplete();
            }
            else if (_currentIndex > Playables.Count - 1)
            {
                _currentIndex = Playables.Count - 1;
                OnComplete();
            }
            else ResumeNext();
        }
    }
}
