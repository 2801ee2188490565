/*
 * Slides a panel with a position tween. Initialization rewinds the tween to its start, AnimateIn
 * plays it forward, and AnimateOut runs it backward; both accept an optional completion callback.
 */
using ElroRia.MoonshotsShared;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
    public class LoadingPanel : Widget<WidgetParameters>
    {
        [SerializeField]
        private RectTransformPositionTweener _animation;

        protected override IPromise InitializeData()
        {
            _animation.Rewind(true);
            
            return Promise.Resolved();
        }

        public void AnimateIn(System.Action onComplete = null)
        {
            _animation.Play(onComplete);
        }

        public void AnimateOut(System.Action onComplete = null)
        {
            _animation.ResumeBackward(onComplete);
        }
    }
}
