/*
 * Plays one randomly chosen child of Playables at a time. Resume draws a child if none is chosen
 * yet and starts it in the current direction and play mode, with OnComplete as its callback. When
 * the child finishes, a new child is drawn for the next run before the base completion handling.
 * Progression, DelayProgression and Duration report the chosen child, or 0 while the list is empty
 * or nothing is chosen.
 */
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    public class PlayableRandom : PlayableControlFlow
    {
        /// <summary>
        /// -1 means no child has been drawn yet.
        /// </summary>
        private int _currentIndex = -1;

        public override float Progression
        { get { return Playables.Count > 0 && _currentIndex >= 0 ? Playables[_currentIndex].Progression : 0; } }

       
        public override float DelayProgression
        { get { return Playables.Count > 0 && _currentIndex >= 0 ? Playables[_currentIndex].DelayProgression : 0; } }

        public override float Duration 
        {get {  return Playables.Count > 0 && _currentIndex >= 0 ? Playables[_currentIndex].Duration : 0 ;} }

        public override PlayableMoonshots Resume(System.Action onComplete=null)
        {
			if (_currentIndex == -1) Randomize();
            OnCompleteCallback = onComplete;
			if (Playables.Count > 0 && IsForward)
			{
				if (_playMode == PlayMode.Play) Playables[_currentIndex].Play(OnComplete);
				else Playables[_currentIndex].ResumeForward(OnComplete);
			}
			else if (Playables.Count > 0)
			{
				if (_playMode == PlayMode.Play) Playables[_currentIndex].PlayBackward(OnComplete);
				else Playables[_currentIndex].ResumeBackward(OnComplete);
			}
			var result = base.Resume(onComplete);
			// With no children there is nothing to wait for, so completion is signalled at once.
			if (Playables.Count == 0) OnComplete();
			return result;
        }

        protected override void OnComplete()
        {
            // Drawing before base.OnComplete means the next Resume plays a freshly chosen child.
            Randomize();
            base.OnComplete();
        }

        private void Randomize()
        {
            // Unity's integer Random.Range excludes the maximum, so with 3 children the index is
            // 0, 1 or 2.
            _currentIndex = Random.Range(0, Playables.Count);
        }
    }
}
