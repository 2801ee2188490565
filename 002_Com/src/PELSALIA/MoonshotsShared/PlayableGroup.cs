/*
 * Starts every child in the direction and play mode of this group and counts the children down as
 * they complete, calling the group's own completion when the count reaches zero. Progression is
 * the mean of the children's progressions, and Duration is the longest child's.
 */
using System;

namespace PELSALIA.MoonshotsShared
{
    /// <summary>
    /// Plays all its children at once; it completes when the last of them completes.
    /// </summary>
    public class PlayableGroup : PlayableControlFlow
    {
        private int _running;

        public override float Progression
        {
            get
            {
                // Guards the division below; an empty group reports 0.
                if (Playables.Count == 0) return 0;
                float sum = 0;
                Playables.ForEach(playable => sum += playable.Progression);
                return sum / Playables.Count;
            }
        }

        public override float Duration
        {
            get
            {
                float longest = 0;
                Playables.ForEach(playable => longest = Math.Max(longest, playable.Duration));
                return longest;
            }
        }

        public override PlayableMoonshots Resume(Action onComplete = null)
        {
            base.Resume(onComplete);
            // Set before any child starts, since a child may complete inside its own Play call and
            // decrement the count at once.
            _running = Playables.Count;
            // With no children, OnChildComplete would never be called, so the group completes
            // immediately.
            if (_running == 0)
            {
                OnComplete();
                return this;
            }
            // Loops over a copy, so a completion callback that changes Playables cannot break the
            // iteration.
            foreach (var playable in Playables.ToArray())
            {
                if (IsForward)
                {
                    if (_playMode == PlayMode.Play) playable.Play(OnChildComplete);
                    else playable.ResumeForward(OnChildComplete);
                }
                else
                {
                    if (_playMode == PlayMode.Play) playable.PlayBackward(OnChildComplete);
                    else playable.ResumeBackward(OnChildComplete);
                }
            }
            return this;
        }

        private void OnChildComplete()
        {
            // For example, three children set the count to 3, and the third completion takes it to
            // 0 and completes the group.
            if (--_running == 0)
            {
                OnComplete();
            }
        }
    }
}
