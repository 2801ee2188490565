/*
 * Two sliding loading panels, top and bottom, each driven by a position tween. Each panel rewinds
 * its tween on setup. The container spawns both panels, caches them after initialization, and
 * plays both forward to cover the screen or backward to reveal it, reporting completion through
 * the top panel only.
 */
using System;
using ElroRia.Moonshots.Shared;
using PELSALIA.MoonshotsShared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class LoadingPanel : Widget<WidgetParameters>
    {
        [SerializeField]
        private RectTransformPositionTweener _animation;

        protected override IPromise InitializeData()
        {
            // Rewinding puts the panel at the start of its tween, so the first AnimateIn begins
            // from there.
            _animation.Rewind(true);
            return Promise.Resolved();
        }

        public void AnimateIn(Action onComplete = null)
        {
            _animation.Play(onComplete);
        }

        public void AnimateOut(Action onComplete = null)
        {
            // Plays the tween in reverse from its current position.
            _animation.ResumeBackward(onComplete);
        }
    }

    public class LoadingPanels : Widget<WidgetParameters>
    {
        [SerializeField]
        [SlotConstrain(typeof(LoadingPanel))]
        protected SlotContent Top;

        [SerializeField]
        [SlotConstrain(typeof(LoadingPanel))]
        protected SlotContent Bottom;

        private LoadingPanel _top;
        private LoadingPanel _bottom;

        protected override IPromise InitializeData()
        {
            return Promise.All(
                SpawnContentInLayout(Top, null),
                SpawnContentInLayout(Bottom, null)
            );
        }

        public override void OnInitialized()
        {
            // AnimateIn and AnimateOut use these cached references, so they can be called only
            // after initialization.
            _top = Top.As<LoadingPanel>();
            _bottom = Bottom.As<LoadingPanel>();
            
            base.OnInitialized();
        }

        public void AnimateIn(Action onComplete = null)
        {
            // The callback fires when the top panel's tween completes; the bottom panel's
            // completion is not tracked.
            _top.AnimateIn(onComplete);
            _bottom.AnimateIn();
        }
        
        public void AnimateOut(Action onComplete = null)
        {
            _top.AnimateOut(onComplete);
            _bottom.AnimateOut();
        }
    }
}
