/*
 * Builds a dialog that lists how many event points each item is worth, with an optional
 * information label, milestone progress bar and message. InitializeData sets the title and turns
 * the model's points into list entries. It then starts every slot spawn at once and waits for all
 * of them with Promise.All. An optional slot is spawned only when its model value is non-empty or
 * enabled. The secondary action opens the scheduled event screen and closes the dialog.
 */
using System.Collections.Generic;
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventPointsDialog : DialogWidget<ScheduledEventPointsDialogParameters>
    {
        [SerializeField] [SlotConstrain(typeof(MilestoneProgressbar))]
        private SlotContent _progress;

        [SerializeField] [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _message;

        [SerializeField] [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _information;

        [SerializeField] [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _titleReward;

        [SerializeField] [SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _titleQuantity;

        [SerializeField] [SlotConstrain(typeof(EntryList))]
        private EntryListSlotContent _points;

        [SerializeField] private LocalizationKey _amountKey;

        private ScheduledEventsSystem _scheduledEventsSystem;
        private LocalizationSystem _localizationSystem;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            TitleBar.Parameters.TitleFormat = Model.Title;

            // The entries must be built before the list slot is spawned below, because that spawn
            // takes these parameters.
            _points.Parameters.EntriesParameters = GetPoints(Model.Points);

            // Each SpawnContentInLayout call starts while the list is being built, so these spawns
            // are not ordered against each other.
            var promises = new List<IPromise>
            {
                base.InitializeData(),
                SpawnContentInLayout(_titleReward, _titleReward.Parameters),
                SpawnContentInLayout(_titleQuantity, _titleQuantity.Parameters),
                SpawnContentInLayout(_points, _points.Parameters)
            };

            // The information and message labels appear only for non-empty strings; both null and
            // an empty string skip the slot.
            if (!string.IsNullOrEmpty(Model.Information))
            {
                _information.Parameters.Text = Model.Information;
                promises.Add(SpawnContentInLayout(_information, _information.Parameters));
            }
                        
            if (Model.ShowProgressBar)
            {
                promises.Add(SpawnContentInLayout(_progress, GetProgressBarParameters()));
            }

            if (!string.IsNullOrEmpty(Model.Message))
            {
                _message.Parameters.Text = Model.Message;
                promises.Add(SpawnContentInLayout(_message, _message.Parameters));
            }

            return Promise.All(promises);
        }

        public override void OnInitialized()
        {
            // Spacing is set before base.OnInitialized runs and is set back to zero in Dispose.
            _points.As<EntryList>().SetSpacing(10);
            
            base.OnInitialized();
        }
        
        public override void Dispose()
        {
            _points.As<EntryList>().SetSpacing(0);
            
            base.Dispose();
        }
        
        /// <summary>
        /// Turns each points record into a one-time reward entry. A record is dropped without
        /// notice when its target id has no handler in the WodIdInfoProvider, so three records with
        /// one unknown id give two entries. The points list must not be null, since its Count is
        /// read.
        /// </summary>
        protected List<object> GetPoints(List<IPointsPerWod> points)
        {
            var entries = new List<object>();
            for (var i = 0; i < points.Count; i++)
            {
                var wodHandler = Systems.Get<WodIdInfoProvider>().GetHandler(points[i].TargetWodId);
                if (wodHandler != null)
                {
                    var wodName = _localizationSystem.Text(wodHandler.GetName(points[i].TargetWodId));
                    // The description is formatted from the localized item name and the item
                    // amount, while the amount shown is the points per amount.
                    entries.Add(new CustomOneTimeRewardEntryParameters
                    {
                        WodId = points[i].TargetWodId,
                        Amount = points[i].PointsPerAmount,
                        AmountLocalizedText = _localizationSystem.Number(points[i].PointsPerAmount, 0),
                        CustomDescription = _amountKey.Text(wodName, points[i].WodAmount)
                    });
                }
            }

            return entries;
        }
        
        private MilestoneProgressbarParameters GetProgressBarParameters() =>
            _scheduledEventsSystem.Helper.GetMilestoneProgressBarParameters(Model.ScheduledEvent,_scheduledEventsSystem.Helper.MilestoneStyleConfig);

        protected override void OnSecondary()
        {
            _scheduledEventsSystem.Helper.ShowScheduledEventScreen(Model.ScheduledEvent);
            Close();
        }
    }
    
    public class ScheduledEventPointsDialogParameters : DialogParameters
    {
        /// <summary>
        /// Event used both for the progress bar parameters and to open the event screen from the
        /// secondary action.
        /// </summary>
        public Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent ScheduledEvent;
        public string Message;
        public string Information;
        public bool ShowProgressBar;
        /// <summary>
        /// Records that GetPoints turns into list rows.
        /// </summary>
        public List<IPointsPerWod> Points;
    }
}
