/*
 * Shows a HUD button for a scheduled event with a repeating countdown and an animated glow.
 * InitializeData creates the update handler and refreshes the glow and time, and every data change
 * refreshes them again. The handler runs only between AddListeners and RemoveListeners, so
 * AddListeners depends on InitializeData having created it first. The glow plays only while the
 * event is boosted and running, and the countdown targets the start before the event begins and
 * the end afterwards.
 */
using Com.Elroria.Millennium.Protobuf.Events;
using PELSALIA.MoonshotsShared;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium.Hud
{
    [BindParameters(typeof(MtxEventButton))]
    [System.Serializable]
    public class MtxEventButtonParameters : FloatingActionButtonBaseParameters
    {
        /// <summary>
        /// Event whose times and boost state drive the button; when it is null, UpdateComponents
        /// leaves the glow and text as they are.
        /// </summary>
        public ScheduledEvent ScheduledEvent;
    }

    [DialogWidgetRootPath("Hud/MtxEventButton")]
    public class MtxEventButton : HudFloatingActionButtonBase<MtxEventButtonParameters>
    {
        [SerializeField] private Image _boostedGlow;
        [SerializeField] private StyledTextMeshProUgui _text;
        [SerializeField] private TextStyleConfig _startTimeStyleConfig;
        [SerializeField] private TextStyleConfig _endTimeStyleConfig;
        [SerializeField] private GraphicColorTweener _boostedGlowTweener;
        [SerializeField] private GameObject _textHolder;

        private UpdateHandler _updateHandler;
        private ScheduledEventsSystem _scheduledEventsSystem;
        private const float UPDATE_FREQUENCY = 1.0f;
        /// <summary>
        /// Style last applied to the text; it starts null, so the first UpdateTime always applies a
        /// style.
        /// </summary>
        private TextStyleConfig _currentStyleConfig;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            _updateHandler = this.CreateUpdateHandler(UpdateTime, UPDATE_FREQUENCY);
            SetAction(Model.Action);
            UpdateComponents();
            return base.InitializeData();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponents();
            return base.OnDataChanged();
        }

        private void UpdateComponents()
        {
            if (Model.ScheduledEvent != null)
            {
                if (_scheduledEventsSystem.MtxHelper.IsBoosted(Model.ScheduledEvent) && 
                    _scheduledEventsSystem.Helper.IsEventRunning(Model.ScheduledEvent))
                {
                    PlayBoostedGlow();
                }
                else
                {
                    StopBoostedGlow();
                }

                UpdateTime();
            }
        }

        private void UpdateTime()
        {
            double currentTime = TimestampUtil.CurrentTime;
            double endTime = _scheduledEventsSystem.Helper.GetEndTime(Model.ScheduledEvent);
            double startTime = _scheduledEventsSystem.Helper.GetStartTime(Model.ScheduledEvent);
            // Before the start this counts down to the start, and after it to the end. Example
            // with start 100 and end 400: at 50 it shows 50, at 150 it shows 250, and at 500 it
            // gives -100, which the next line clamps to 0.
            double time = currentTime > startTime ? endTime - currentTime : startTime - currentTime;
            _text.Text = System.Math.Max(0.0d, time).ToTimeString();

            var newStyle = currentTime > startTime ? _endTimeStyleConfig : _startTimeStyleConfig;

            // The text is restyled only when it switches between the before-start and after-start
            // phases, not on every tick.
            if (newStyle != _currentStyleConfig)
            {
                _text.SetTextStyle(_currentStyleConfig = newStyle);
            }
        }

        protected override void AddListeners()
        {
            _updateHandler.StartUpdate();
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            _updateHandler.StopUpdate();
            base.RemoveListeners();
        }

        private void PlayBoostedGlow()
        {
            _boostedGlowTweener.Play();
            _boostedGlow.gameObject.SetActive(true);
            // The text holder is shown with or without the glow, so the countdown text is
            // visible both before the event starts and while it runs.
            _textHolder.SetActive(true);
        }

        private void StopBoostedGlow()
        {
            _boostedGlowTweener.Stop();
            _boostedGlow.gameObject.SetActive(false);
            _textHolder.SetActive(true);
        }
    }
}
