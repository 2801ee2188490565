/*
 * Fills an entry list with the ways a scheduled event awards points. UpdatePointsEntries looks up
 * the event's characteristics and, when they exist, can first add one info row per point
 * conversion threshold. It then adds either one row per purchase option, with its price and any
 * boost bonus, or one row per points-per-item record. The per-item rows are capped by
 * MaxPointsEntries, and a view-all button opens the full list in a dialog. InitializeEntries runs
 * this rebuild before the base class creates entries, so the model lists are complete when
 * spawning starts.
 */
using PELSALIA.Millennium.WodIdInfo;
using ElroRia.Millenium.Localization;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class ScheduledEventPointsListParameters : EntryListParameters
    {
        /// <summary>
        /// Neither serialized nor shown in the inspector, so it must be set in code before the list
        /// initializes.
        /// </summary>
        [System.NonSerialized] [HideInInspector]
        public Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent ScheduledEvent;

        public bool ShowPointConversionThresholds;
        /// <summary>
        /// Zero or less means the points-per-item rows are not capped.
        /// </summary>
        public int MaxPointsEntries;
    }

    [System.Serializable]
    public class ScheduledEventPointsListSlotContent : SlotContent, IEditorWidgetPreviewEntryListSlotContent
    {
        public ScheduledEventPointsListParameters Parameters;
    }

    public class ScheduledEventPointsList : EntryListBase<ScheduledEventPointsListParameters>
    {
        [SerializeField] private Widget _infoEntry;
        [SerializeField] private Widget _buttonEntry;
        [SerializeField] private Widget _customOneTimeRewardEntry;
        [SerializeField] private Sprite _moneySprite;
        [SerializeField] private LocalizationKey _pointConversionKey;
        [SerializeField] private LocalizationKey _viewAllKey;
        [SerializeField] private LocalizationKey _amountKey;
        [SerializeField] private LocalizationKey _pointsKey;
        [SerializeField] private LocalizationKey _pointsDialogTitle;
        [SerializeField] private LocalizationKey _pointsDialogDesc;
        [SerializeField] private LocalizationKey boostFormatKey;
        
        /// <summary>
        /// Number of row slots taken from MaxPointsEntries and kept for the view-all button.
        /// </summary>
        [SerializeField] private int _buttonEntrySize = 2;

        private ScheduledEventsSystem _scheduledEventsSystem;
        private MillenniumLocalizationSystem _localizationSystem;
        private MillenniumPaymentsSystem _paymentsSystem;

        protected override void Awake()
        {
            _scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            _localizationSystem = Systems.Get<MillenniumLocalizationSystem>();
            _paymentsSystem = Systems.Get<MillenniumPaymentsSystem>();

            base.Awake();
        }
        
        protected override IPromise InitializeEntries()
        {
            UpdatePointsEntries();
            return base.InitializeEntries();
        }

        protected void UpdatePointsEntries()
        {
            // Both lists are cleared so every rebuild starts empty; when no characteristics are
            // found, the list stays empty.
            Model.EntriesParameters.Clear();
            Model.EntryPrefabs.Clear();

            var characteristics = _scheduledEventsSystem.GetEventCharacteristics(Model.ScheduledEvent.Id.EventCharacteristicWodId);
            if (characteristics == null)
            {
                return;
            }

            // Threshold rows are added only when the flag is set and the event has at least one
            // threshold, and they always come before the other rows.
            if (Model.ShowPointConversionThresholds 
                && characteristics.PointConversionThresholds != null 
                && characteristics.PointConversionThresholds.Count > 0)
            {
                for (var i = 0; i < characteristics.PointConversionThresholds.Count; i++)
                {
                    var threshold = characteristics.PointConversionThresholds[i];
                    var amount = threshold.HandInThreshold.ToQuantityStringFull();
                    var name = _localizationSystem.FormattedNumber(threshold.PointsPerUnit -1, _pointConversionKey.Key);
                    Model.EntriesParameters.Add(new InformationDialogTableEntryParameters().Set(amount, name, null));
                    Model.EntryPrefabs.Add(_infoEntry);
                }
            }
            
            // Purchase rows and per-item rows exclude each other. An event with any purchase
            // option never shows per-item rows or the view-all button.
            if (characteristics.EventPointsPerPurchase != null && characteristics.EventPointsPerPurchase.Count > 0)
            {
                // The coefficient stays 1.0 unless the event is boosted; in that case the booster
                // coefficient is read once and used for every row.
                var coefficient = 1.0;
                var isBoosted = _scheduledEventsSystem.MtxHelper.IsBoosted(Model.ScheduledEvent);
                if (isBoosted)
                {
                    coefficient = _scheduledEventsSystem.MtxHelper.GetBoosterCoeficient(Model.ScheduledEvent);
                }
                
                for (var i = 0; i < characteristics.EventPointsPerPurchase.Count; i++)
                {
                    var point = characteristics.EventPointsPerPurchase[i];
                    var text = _localizationSystem.Text(_pointsKey, point.Points);

                    if (isBoosted)
                    {
                        // Only the bonus above the base is shown: 100 points with a coefficient of
                        // 1.5 give 50 added, which is joined to the base text through the boost
                        // format key.
                        var addedPoints = point.Points * (coefficient - 1);
                        text = _localizationSystem.Text(boostFormatKey, text, addedPoints.ToQuantityString());
                    }

                    var newParams = new CustomOneTimeRewardEntryParameters
                    {
                        Amount = point.Points,
                        CustomIcon = _moneySprite.name,
                        CustomAmount = text,
                        CustomDescription = _paymentsSystem.GetPriceAsStringFromPriceId(point.PriceId),
                    };

                    Model.EntriesParameters.Add(newParams);
                    Model.EntryPrefabs.Add(_customOneTimeRewardEntry);
                }
            }
            else
            {
                var wodPoints = _scheduledEventsSystem.Helper.GetPointsPerWod(Model.ScheduledEvent);
                // With no cap, or when the records fit within it, every record is a candidate.
                // Otherwise the limit is MaxPointsEntries minus _buttonEntrySize, so a cap of 6,
                // the default of 2 and 10 records give a limit of 4.
                var sizeLimit = wodPoints.Count;
                if (Model.MaxPointsEntries > 0 && wodPoints.Count > Model.MaxPointsEntries)
                {
                    sizeLimit = Model.MaxPointsEntries - _buttonEntrySize;
                }
                
                // The limit is checked against the total entry count, so threshold rows added
                // earlier also use up slots. A record without a handler adds nothing, and the loop
                // goes on to the next record.
                for (var i = 0; i < wodPoints.Count && Model.EntriesParameters.Count < sizeLimit; i++)
                {
                    AddCustomOneTimeRewardEntry(wodPoints[i]);
                }

                // Same condition as the cap above, so the button appears exactly when the records
                // did not all fit.
                if (Model.MaxPointsEntries > 0 && wodPoints.Count > Model.MaxPointsEntries)
                {
                    AddButtonEntry(OnPointsViewAll, _viewAllKey);
                }
            }
        }

        /// <summary>
        /// Adds nothing when the target id has no handler in the WodIdInfoProvider. The amount text
        /// goes through the points key, whereas the points dialog formats a plain number.
        /// </summary>
        public void AddCustomOneTimeRewardEntry(IPointsPerWod pointsPerWod)
        {
            var wodHandler = Systems.Get<WodIdInfoProvider>().GetHandler(pointsPerWod.TargetWodId);
            if (wodHandler != null)
            {
                var wodName = _localizationSystem.Text(wodHandler.GetName(pointsPerWod.TargetWodId));
                var newParams = new CustomOneTimeRewardEntryParameters
                {
                    WodId = pointsPerWod.TargetWodId,
                    Amount = pointsPerWod.PointsPerAmount,
                    AmountLocalizedText = _localizationSystem.Text(_pointsKey, pointsPerWod.PointsPerAmount),
                    CustomDescription = _amountKey.Text(wodName, pointsPerWod.WodAmount)
                };
                
                Model.EntriesParameters.Add(newParams);
                Model.EntryPrefabs.Add(_customOneTimeRewardEntry);
            }
        }

        /// <summary>
        /// Appends a row that carries the given action and label key, adding its prefab in step so
        /// both model lists stay aligned.
        /// </summary>
        protected void AddButtonEntry(System.Action action, LocalizationKey localizationKey)
        {
            Model.EntriesParameters.Add(new ScheduledEventButtonEntryParameters()
            {
                Action = action,
                LocalizationKey = localizationKey
            });
            Model.EntryPrefabs.Add(_buttonEntry);
        }

        /// <summary>
        /// Opens the points dialog with the full, uncapped points-per-item list for this event.
        /// </summary>
        private void OnPointsViewAll()
        {
            _scheduledEventsSystem.Helper.ShowPointsDialog(
                Model.ScheduledEvent,
                _pointsDialogTitle.Text(), 
                _pointsDialogDesc.Text(),
                _scheduledEventsSystem.Helper.GetPointsPerWod(Model.ScheduledEvent));
        }
    }
}
