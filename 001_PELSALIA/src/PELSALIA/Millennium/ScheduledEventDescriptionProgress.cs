/*
 * Shows an event's rank, points and milestone progress bar for the event in the model. Label texts
 * are first computed from the event's ranking into the slot parameters. On initialization the
 * three slots are spawned with those parameters; on a data change the existing widgets are updated
 * in place. Progress bar parameters come from the events helper using its small milestone style.
 */
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    public class ScheduledEventDescriptionProgress : Widget<ScheduledEventEntryParameters>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _rank;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _points;

        [SerializeField, SlotConstrain(typeof(MilestoneProgressbar))]
        private SlotContent _progressBar;

        [SerializeField]
        private LocalizationKey _rankKey;

        [SerializeField]
        private LocalizationKey _pointsKey;

        [SerializeField]
        private LocalizationKey _unknownKey;

        private ScheduledEventsSystem _scheduledEventsSystem;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            base.Awake();
        }

        protected override IPromise InitializeData() 
        {
            UpdateComponentsParameters();
            return Promise.All(SpawnContentInLayout(_rank, _rank.Parameters),
                SpawnContentInLayout(_points, _points.Parameters),
                SpawnContentInLayout(_progressBar, GetProgressBarParameters()));
        }

        protected virtual void UpdateComponentsParameters() {
            var ranking = Model.ScheduledEvent.Ranking;
            // The rank text is empty when there is no ranking or the rank is 0 or below; a rank of
            // 5 is formatted through _rankKey.
            _rank.Parameters.LocalizedText = ranking != null && ranking.EventRank > 0
                ? _rankKey.Text(ranking.EventRank)
                : string.Empty;

            // Points fall back to _unknownKey only when the ranking is missing, so a ranking with
            // 0 points still shows 0.
            _points.Parameters.LocalizedText = ranking != null
                ? _pointsKey.Text(ranking.EventPoints)
                : _unknownKey.Text();
        }

        /// <summary>
        /// Called only from OnDataChanged; it expects each slot to already hold its spawned widget.
        /// </summary>
        private void UpdateComponentsData() {
            _rank.As<LabelWidget>().UpdateData(_rank.Parameters);
            _points.As<LabelWidget>().UpdateData(_points.Parameters);
            _progressBar.As<MilestoneProgressbar>().UpdateData(GetProgressBarParameters());
        }

        protected override IPromise OnDataChanged()
        {
            // Parameters must be recomputed first, because UpdateComponentsData forwards them to
            // the widgets.
            UpdateComponentsParameters();
            UpdateComponentsData();
            return base.OnDataChanged();
        }

        private MilestoneProgressbarParameters GetProgressBarParameters()
        {
            return _scheduledEventsSystem.Helper.GetMilestoneProgressBarParameters(
                Model.ScheduledEvent, _scheduledEventsSystem.Helper.MilestoneStyleSmallConfig);
        }
    }
}
