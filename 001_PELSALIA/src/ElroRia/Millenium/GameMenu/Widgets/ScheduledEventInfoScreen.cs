/*
 * Shows a countdown to a scheduled event that has not started yet. Once the start time passes, it
 * closes itself and opens the event's own screen through the events helper. During data
 * initialization, UpdateComponentsParameters reads the start time, title, description and points
 * from Model.ScheduledEvent. Then the title bar, header image, header event, header time and entry
 * list are spawned one after another. The description and points slots are not spawned on their
 * own: their parameters and content are appended as entries of the entry list, and an update
 * handler calls UpdateTime every UPDATE_FREQUENCY while listeners are attached.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Events;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Millenium.UI.Widgets.Screens;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.GameMenu.Widgets
{
    public class ScheduledEventInfoScreen : ScreenWidget<ScheduledEventScreenParameters>
    {
        private const float UPDATE_FREQUENCY = 1.0f;

        [SerializeField]
        [SlotConstrain(typeof(ScreenTitleBar))]
        private SlotContent _titleBar;

        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        private ImageSlotContent _headerImage;

        [SerializeField]
        [SlotConstrain(typeof(ScheduledEventHeaderEntry))]
        private ScheduledEventHeaderEntrySlotContent _headerEvent;

        [SerializeField]
        [SlotConstrain(typeof(ScheduledEventTextEntry))]
        private ScheduledEventTextEntrySlotContent _headerTime;

        [SerializeField]
        [SlotConstrain(typeof(ScheduledEventTextEntry))]
        private ScheduledEventTextEntrySlotContent _description;

        [SerializeField]
        [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _entryList;

        [SerializeField]
        [SlotConstrain(typeof(ScheduledEventPointsList))]
        private ScheduledEventPointsListSlotContent _points;

        [SerializeField]
        private LocalizationKey _startsInKey;

        [SerializeField]
        private LocalizationKey _timeFormat;

        [SerializeField]
        private RectOffset _padding;

        [SerializeField]
        private float _spacing;

        /// <summary>
        /// Start of the event on the same clock as TimestampUtil.CurrentTime; it is read once when
        /// data is initialized and compared with the current time on each tick.
        /// </summary>
        private double _startTime;
        private ScheduledEventsSystem _scheduledEventsSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private UpdateHandler _updateHandler;

        protected override void Awake()
        {
            // AddListeners and RemoveListeners start and stop this handler, so the countdown only
            // advances while listeners are attached.
            _updateHandler = this.CreateUpdateHandler(UpdateTime, UPDATE_FREQUENCY);
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Parameters are filled before the spawn sequence because each spawn call below
            // receives the Parameters objects that this step writes into.
            UpdateComponentsParameters();
            return Promise.Sequence(
                () => base.InitializeData(),
                () => SpawnContentInLayout(_titleBar),
                () => SpawnContentInLayout(_headerImage, _headerImage.Parameters),
                () => SpawnContentInLayout(_headerEvent, _headerEvent.Parameters),
                () => SpawnContentInLayout(_headerTime, _headerTime.Parameters),
                () => SpawnContentInLayout(_entryList, _entryList.Parameters)
            );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            this._entryList.As<EntryList>().SetSpacing(_spacing);
            this._entryList.As<EntryList>().SetContainerPadding(_padding);
            this._entryList.contentInstance.GetComponent<LayoutGroup>().padding.bottom = 50; // Take padding of footer
        }

        public override void Dispose()
        {
            // Undoes the bottom padding of 50 set in OnInitialized, so that value does not stay on
            // the layout group after this screen is disposed.
            this._entryList.contentInstance.GetComponent<LayoutGroup>().padding.bottom = 0;
            base.Dispose();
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

        private void UpdateComponentsParameters()
        {
            _startTime = _scheduledEventsSystem.Helper.GetStartTime(Model.ScheduledEvent);
            UpdateTimeParameters();

            _headerEvent.Parameters.Left = _scheduledEventsSystem.Helper.GetTitle(Model.ScheduledEvent);

            // Both lists are cleared and then filled in step, so index i of EntriesParameters
            // matches index i of EntryPrefabs; the description comes first and the points list
            // second.
            _entryList.Parameters.EntriesParameters.Clear();
            _entryList.Parameters.EntryPrefabs.Clear();

            _description.Parameters.LocalizedText = _scheduledEventsSystem.Helper.GetDescription(Model.ScheduledEvent);
            _entryList.Parameters.EntriesParameters.Add(_description.Parameters);
            _entryList.Parameters.EntryPrefabs.Add(_description.Content);

            _points.Parameters.ScheduledEvent = Model.ScheduledEvent;
            _entryList.Parameters.EntriesParameters.Add(_points.Parameters);
            _entryList.Parameters.EntryPrefabs.Add(_points.Content);
        }

        private void UpdateTimeParameters()
        {
            // Remaining time is clamped at zero, so the text never shows a negative countdown
            // before the screen closes. For example, a start of 1000 with a current time of 1003
            // gives -3, which is shown as 0.
            double time = Math.Max(_startTime - TimestampUtil.CurrentTime, 0);
            string timeFormatted = _localizationSystem.FormattedNumber(time, _timeFormat.Key);
            _headerTime.Parameters.LocalizedText = _localizationSystem.Text(_startsInKey, timeFormatted);
        }

        private void UpdateTime()
        {
            UpdateTimeParameters();
            // After the parameters are rewritten, UpdateData hands them to the spawned header time
            // entry, which shows the new text.
            _headerTime.As<ScheduledEventTextEntry>().UpdateData(_headerTime.Parameters);
            // The comparison is strict, so at exactly the start time the screen stays open showing
            // zero and only closes on a later tick; Close runs before the event screen is
            // requested.
            if (TimestampUtil.CurrentTime > _startTime)
            {
                Close();
                _scheduledEventsSystem.Helper.ShowScheduledEventScreen(Model.ScheduledEvent);
            }
        }
    }
}
