/*
 * A list entry for one scheduled event, with a title, an icon, a countdown label, a colored
 * outline and a press button. Its description area holds either a plain label or a
 * ScheduledEventDescriptionProgress widget. Start and end times are read from the events helper
 * whenever data is set. Between AddListeners and RemoveListeners, an update handler recomputes the
 * countdown text, style and outline color from the current time. Pressing opens the event screen
 * once the event has started and the info screen before that. Subclasses change the description
 * text and press behavior through the virtual methods.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Com.Elroria.Millennium.Protobuf.Events;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.Assertions;
using Object = UnityEngine.Object;

namespace PELSALIA.Millennium
{
    [SuppressMessage("ReSharper", "UnassignedField.Global")]
    public class ScheduledEventEntry : ListEntry<ScheduledEventEntryParameters>
    {
        /// <summary>
        /// Tick interval for UpdateTime; the countdown label is rebuilt on every tick.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1.0f;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _title;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _description;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _time;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent _icon;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent _outline;

        [SerializeField, SlotConstrain(typeof(ExpandingButton))]
        private ExpandingButtonSlotContent _button;

        [SerializeField, SlotConstrain(typeof(ScheduledEventDescriptionProgress))]
        private SlotContent _progress;

        [SerializeField] 
        private LocalizationKey _unrankedKey;

        [SerializeField] 
        private LocalizationKey _startsInKey;

        [SerializeField] 
        private LocalizationKey _endsInKey;

        [SerializeField] 
        private LocalizationKey _timeFormat;

        [SerializeField] 
        private TextStyleConfig _startsInStyle;

        [SerializeField] 
        private TextStyleConfig _endsInStyle;

        [SerializeField] 
        private ColorReference _activeColor;

        [SerializeField] 
        private ColorReference _startingSoonColor;

        [SerializeField] 
        private ColorReference _inactiveColor;

        private ScheduledEventsSystem _scheduledEventsSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private UpdateHandler _updateHandler;
        /// <summary>
        /// Cached by UpdateComponentsParameters and compared against TimestampUtil.CurrentTime, in
        /// the same units, by the countdown and by OnPressed.
        /// </summary>
        private double _startTime;
        private double _endTime;
        /// <summary>
        /// Outline color from before the latest recomputation; UpdateTime compares it with the new
        /// color to skip redundant SetColor calls.
        /// </summary>
        private ColorReference _outlineColor;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            // Created once here; AddListeners and RemoveListeners only start and stop it.
            _updateHandler = this.CreateUpdateHandler(UpdateTime, UPDATE_FREQUENCY);
            base.Awake();
        }

        protected override IPromise InitializeData() 
        {
            UpdateComponentsParameters();
            // Set before the button is spawned so that the spawned button receives this action.
            _button.Parameters.Action = OnPressed;
            return Promise.All(
                SpawnContentInLayout(_title, _title.Parameters),
                SpawnContentInLayout(_description, _description.Parameters),
                SpawnContentInLayout(_time, _time.Parameters),
                SpawnContentInLayout(_icon, _icon.Parameters),
                SpawnContentInLayout(_outline, _outline.Parameters),
                SpawnContentInLayout(_button, _button.Parameters));
        }

        public override void OnInitialized()
        {
            // The description area is filled here, after the other slots are spawned.
            // UpdateDescription spawns either the plain label or the progress widget and disposes
            // of the other.
            UpdateDescription();
            base.OnInitialized();
        }

        protected override void AddListeners()
        {
            _updateHandler.StartUpdate(0);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            _updateHandler.StopUpdate();
            base.RemoveListeners();
        }

        protected override IPromise OnDataChanged()
        {
            UpdateComponentsParameters();
            // Pushes the new title, icon and outline parameters to the spawned widgets; the time
            // label picks up its new parameters on the next UpdateTime tick.
            UpdateComponentsData();
            UpdateDescription();
            return base.OnDataChanged();
        }

        protected virtual void UpdateComponentsParameters() {
            _startTime = _scheduledEventsSystem.Helper.GetStartTime(Model.ScheduledEvent);
            _endTime = _scheduledEventsSystem.Helper.GetEndTime(Model.ScheduledEvent);
            UpdateTimeParameters();
            _title.Parameters.LocalizedText = _scheduledEventsSystem.Helper.GetTitle(Model.ScheduledEvent);
            _icon.Parameters.SpriteId = _scheduledEventsSystem.Helper.GetIcon(Model.ScheduledEvent);
        }

        private void UpdateTimeParameters()
        {
            // Example with start 100 and end 400: at 50 the label reads starts-in with 50
            // remaining; at 150 it reads ends-in with 250; at 500 it reads ends-in with 0, because
            // Math.Max clamps negatives. A time equal to the start counts as not started.
            double currentTime = TimestampUtil.CurrentTime;
            bool started = currentTime > _startTime;
            double timeRemaining = Math.Max((started ? _endTime : _startTime) - currentTime, 0);
            LocalizationKey timeKey = started ? _endsInKey : _startsInKey;
            string formattedTime = _localizationSystem.FormattedNumber(timeRemaining, _timeFormat.Key);
            _time.Parameters.LocalizedText = _localizationSystem.Text(timeKey, formattedTime);
            _time.Parameters.TextStyle = started ? _endsInStyle : _startsInStyle;

            // The color is captured before it is overwritten, so that UpdateTime can tell whether
            // it changed.
            _outlineColor = _outline.Parameters.Color;
            // Past the end the outline uses the inactive color; otherwise it uses the active color
            // once started and the starting-soon color before the start.
            if (currentTime > _endTime)
            {
                _outline.Parameters.Color = _inactiveColor;
            } 
            else
            {
                _outline.Parameters.Color = started ? _activeColor : _startingSoonColor;
            }
        }

        /// <summary>
        /// Keeps exactly one of the two description slots filled, which the final assertion checks.
        /// The progress widget is used when the event has a ranking with points above 0, and the
        /// plain label otherwise. Each branch spawns its widget if absent or updates it if present,
        /// then disposes of the other.
        /// </summary>
        private void UpdateDescription() {
            ScheduledEventDescriptionProgress progressWidget = _progress.As<ScheduledEventDescriptionProgress>();
            LabelWidget descriptionWidget = _description.As<LabelWidget>();
            if (Model.ScheduledEvent.Ranking != null && Model.ScheduledEvent.Ranking.EventPoints > 0) 
            {
                // A new parameters object carrying the same event is handed to the progress
                // widget.
                var scheduledEventParameters = new ScheduledEventEntryParameters().Set(Model.ScheduledEvent);
                if (progressWidget == null)
                {
                    // Spawn progress widget.
                    SpawnContentInLayout(_progress, scheduledEventParameters);
                } 
                else
                {
                    // Update progress widget.
                    progressWidget.UpdateData(scheduledEventParameters);
                }

                // Dispose simple description.
                if(descriptionWidget != null) _description.Dispose();
                Assert.IsNull(_description.contentInstance);

            } 
            else 
            {
                _description.Parameters.LocalizedText = GetDescriptionText();
                if (descriptionWidget == null)
                {
                    // Spawn simple description.
                    SpawnContentInLayout(_description, _description.Parameters);
                } 
                else
                {
                    // Update simple description.
                    descriptionWidget.UpdateData(_description.Parameters);
                }

                // Dispose progress.
                if (progressWidget != null) _progress.Dispose();
                Assert.IsNull(_progress.contentInstance);
            }

            // Holds only when exactly one of the two slots has content.
            Assert.IsTrue((_description.contentInstance != null) != (_progress.contentInstance != null));
        }

        protected virtual string GetDescriptionText()
        {
            // When the event's characteristic is found, its name is formatted through the helper's
            // no-ranking affix; otherwise the _unrankedKey text is used.
            var eventCharacteristic = _scheduledEventsSystem.GetEventCharacteristics(Model.ScheduledEvent.Id.EventCharacteristicWodId);
            return eventCharacteristic != null ? 
                _localizationSystem.Text(_scheduledEventsSystem.Helper.NoRankingAffix.Format(eventCharacteristic.Name)) : 
                _localizationSystem.Text(_unrankedKey);
        }

        private void UpdateComponentsData() {
            _title.As<LabelWidget>().UpdateData(_title.Parameters);
            _icon.As<ImageWidget>().UpdateData(_icon.Parameters);
            _outline.As<ImageWidget>().UpdateData(_outline.Parameters);
        }

        private void UpdateTime() {
            UpdateTimeParameters();
            // The time label is refreshed on every tick, while the outline color below is set only
            // when it changed.
            _time.As<LabelWidget>().UpdateData(_time.Parameters);
            
            // Update color only if different.
            if (_outline.Parameters.Color != _outlineColor) {
                _outline.As<ImageWidget>().SetColor(_outline.Parameters.Color);
                _outlineColor = _outline.Parameters.Color;
            }
        }

        protected virtual void OnPressed()
        {
            // Uses the live time rather than the last tick's state, so a press just after the
            // start opens the event screen even before the next tick.
            if (TimestampUtil.CurrentTime > _startTime) 
            {
                _scheduledEventsSystem.Helper.ShowScheduledEventScreen(Model.ScheduledEvent);
            } 
            else 
            {
                _scheduledEventsSystem.Helper.ShowEventInfoScreen(Model.ScheduledEvent);
            }
        }
    }

    /// <summary>
    /// Model shared by entries, description progress widgets and screen headers; Set returns the
    /// same instance so it can be chained after construction.
    /// </summary>
    public class ScheduledEventEntryParameters : WidgetParameters
    {
        public ScheduledEvent ScheduledEvent;

        public ScheduledEventEntryParameters Set(ScheduledEvent scheduledEvent) 
        {
            ScheduledEvent = scheduledEvent;
            return this;
        }
    }
}
