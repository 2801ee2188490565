using System;
using UnityEngine;

namespace PELSALIA.MoonshotsShared
{
    /// <summary>
    /// Something that plays over time, forwards or backwards, from the start (Play) or from where
    /// it stands (Resume). Progression runs from 0 to 1 forwards; reaching the end applies the
    /// wrap mode, and a finished play calls the completion callback once.
    /// </summary>
    public class PlayableMoonshots : MonoBehaviour
    {
        public enum PlayMode
        {
            Play,
            Resume
        }

        [SerializeField]
        private TweenerWrapMode _wrapMode = TweenerWrapMode.Once;

        [SerializeField]
        private bool _shouldPlayOnWidgetInitialized;

        protected PlayMode _playMode = PlayMode.Play;

        private bool _turnedOnce;

        public bool ShouldPlayOnWidgetInitialized { get { return _shouldPlayOnWidgetInitialized; } }

        public bool IsForward { get; protected set; } = true;

        public bool IsPlaying { get; protected set; }

        public Action OnCompleteCallback { get; set; }

        public virtual float Progression { get; set; }

        public virtual float DelayProgression { get { return 0f; } }

        public virtual float Duration { get { return 0f; } }

        public PlayableMoonshots Forward()
        {
            IsForward = true;
            return this;
        }

        public PlayableMoonshots Play(Action onComplete = null)
        {
            return Start(true, PlayMode.Play, onComplete);
        }

        public PlayableMoonshots PlayBackward(Action onComplete = null)
        {
            return Start(false, PlayMode.Play, onComplete);
        }

        public PlayableMoonshots ResumeForward(Action onComplete = null)
        {
            return Start(true, PlayMode.Resume, onComplete);
        }

        public PlayableMoonshots ResumeBackward(Action onComplete = null)
        {
            return Start(false, PlayMode.Resume, onComplete);
        }

        private PlayableMoonshots Start(bool forward, PlayMode playMode, Action onComplete)
        {
            IsForward = forward;
            _playMode = playMode;
            _turnedOnce = false;
            if (playMode == PlayMode.Play)
            {
                Rewind();
            }
            return Resume(onComplete);
        }

        public virtual PlayableMoonshots Resume(Action onComplete = null)
        {
            OnCompleteCallback = onComplete;
            IsPlaying = true;
            return this;
        }

        public virtual PlayableMoonshots Stop()
        {
            IsPlaying = false;
            return this;
        }

        /// <summary>
        /// Goes back to the start of the current direction.
        /// </summary>
        public virtual PlayableMoonshots Rewind(bool applyValue = true)
        {
            Progression = IsForward ? 0f : 1f;
            return this;
        }

        /// <summary>
        /// Keeps the progression at the end it has reached.
        /// </summary>
        protected virtual void ClampTime01()
        {
            Progression = Mathf.Clamp01(Progression);
        }

        /// <summary>
        /// Called at the end of the current direction: Once stops, Loop starts again, PingPong
        /// turns round, PingPongOnce turns round once and then stops.
        /// </summary>
        protected void UpdateWrapMode()
        {
            switch (_wrapMode)
            {
                case TweenerWrapMode.Loop:
                    Rewind(false);
                    break;
                case TweenerWrapMode.PingPong:
                    IsForward = !IsForward;
                    break;
                case TweenerWrapMode.PingPongOnce:
                    if (!_turnedOnce)
                    {
                        _turnedOnce = true;
                        IsForward = !IsForward;
                        break;
                    }
                    ClampTime01();
                    Stop();
                    OnComplete();
                    break;
                default:
                    ClampTime01();
                    Stop();
                    OnComplete();
                    break;
            }
        }

        protected virtual void OnComplete()
        {
            IsPlaying = false;
            var onComplete = OnCompleteCallback;
            OnCompleteCallback = null;
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
