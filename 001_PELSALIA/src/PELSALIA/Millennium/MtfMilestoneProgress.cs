/*
 * Renders a milestone progress bar for one season type and point total. InitializeData loads the
 * prefab for the current-score marker and the prefab for a set of milestone markers in parallel,
 * and keeps the results in fields so they are loaded only once. UpdateComponents needs both to be
 * present. It fetches a progress snapshot from MtfSystem for the model's type and points, then
 * fills two read-only sliders, spaces the milestone markers evenly along the bar, colours them and
 * moves the score marker. It runs once on initialization and then again on every tick from
 * UpdatesSystem.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class MtfMilestoneProgress : Widget<MtfMilestoneProgressParameters>
    {
        /// <summary>
        /// Progress shows the model's points and ProgressRequired shows the position of the current
        /// milestone, both on the same scaled 0 to 1 range.
        /// </summary>
        public Slider Progress;
        public Slider ProgressRequired;

        public Text Title;
        /// <summary>
        /// Parent of every instantiated marker; the x positions set in UpdateComponents are local
        /// to it.
        /// </summary>
        public GameObject FillArea;

        /// <summary>
        /// Formatted with the one-based milestone set number, so a MilestoneSetIndex of 0 shows as
        /// 1.
        /// </summary>
        [SerializeField] private LocalizationKey _localizationKey;
        [SerializeField] private LocalizationKey _soloEventLocalizationKey;
        [SerializeField] private LocalizationKey _allianceEventLocalizationKey;

        [SerializeField] private AssetReference _milestoneIndicator;
        [SerializeField] private AssetReference _scoreIndicator;

        /// <summary>
        /// Both stay null until the prefab loads started by InitializeData resolve.
        /// </summary>
        private MtfCurrentScoreIndicator _currentScoreIndicator;
        private List<MtfScoreIndicator> _indicators;
        
        public Text CurrentText;

        /// <summary>
        /// Number of milestone markers instantiated by GetMilestoneIndicators.
        /// </summary>
        [SerializeField] private readonly int _setSize = 3;
        /// <summary>
        /// Scales every progress value so that a complete bar fills 0.9 of the slider. For example,
        /// a snapshot progress of 0.5 becomes 0.45.
        /// </summary>
        [SerializeField] private readonly float _maxValue = 0.9f;
        [SerializeField] private readonly float _diamondSize = 2f;
        [SerializeField] private readonly float _activeDiamondSize = 2.5f;
        public ColorReference ActiveColor;
        public ColorReference AchievedColor;
        public ColorReference UnachievedColor;

        private MtfProgressSnapshot _progressSnapshot;

        private IPromise GetMilestoneIndicators()
        {
            // Creates _setSize copies under FillArea, passing false so each keeps its prefab-local
            // layout. Only copies that carry an MtfScoreIndicator are kept, so the list can hold
            // fewer than _setSize entries.
            return AssetProvider.GetPrefab(_milestoneIndicator.AssetName).Then(result =>
            {
                _indicators = new List<MtfScoreIndicator>();

                for (var i = 0; i < _setSize; i++)
                {
                    var go = Instantiate(result);
                    go.transform.SetParent(FillArea.transform, false);
                    var indicator = go.GetComponent<MtfScoreIndicator>();
                    if (indicator != null)
                    {
                        _indicators.Add(indicator);
                        indicator.SetDiamondScale(_diamondSize);
                    }
                }
            });
        }

        private IPromise GetScoreIndicator()
        {
            // Creates the single marker that follows the current score; it is kept only if the
            // prefab carries MtfCurrentScoreIndicator.
            return AssetProvider.GetPrefab(_scoreIndicator.AssetName).Then(result =>
            {
                var go = Instantiate(result);
                go.transform.SetParent(FillArea.transform, false);
                var indicator = go.GetComponent<MtfCurrentScoreIndicator>();
                if (indicator)
                {
                    _currentScoreIndicator = indicator;
                }
            });
        }

        /// <summary>
        /// Each load is skipped when its result already exists, and an already-resolved promise
        /// takes its place, so a second initialization does not instantiate duplicates.
        /// </summary>
        protected override IPromise InitializeData()
        {
            var initWork = Promise.Resolved();
            var progressWork = Promise.Resolved();
            if (_currentScoreIndicator == null)
            {
                progressWork = GetScoreIndicator();
            }

            if (_indicators == null || _indicators.Count < 0)
            {
               initWork = GetMilestoneIndicators(); 
            }
            return Promise.All(initWork, progressWork);
        }

        public override void OnInitialized()
        {
            base.OnInitialized();

            // Lays the bar out once right away; AddListeners also registers the same method for
            // repeated updates.
            UpdateComponents();
        }

        private void UpdateComponents()
        {
            _progressSnapshot = Systems.Get<MtfSystem>().Helper.GetMtfProgressSnapshot(Model.Type, Model.Points);

            var locSystem = Systems.Get<LocalizationSystem>();

            var progressTitle = string.Empty;
            if (Model.Type == MtfSeasonType.Alliance)
            {
                progressTitle = locSystem.Text(_allianceEventLocalizationKey);
            }
            else
            {
                progressTitle = locSystem.Text(_soloEventLocalizationKey);
            }

            Title.text = $"{progressTitle} - {locSystem.Text(_localizationKey, _progressSnapshot.MilestoneSetIndex + 1)}";

            var markerIndex = _progressSnapshot.CurrentMilestone;

            // The marker index is clamped with Mathf.Min because once every milestone is reached
            // CurrentMilestone equals MilestonesCount. For example, with a count of 3 and an index
            // of 3, the points of milestone 2 are used.
            var currentProgress = _progressSnapshot.GetCurrentProgress(Model.Points) * _maxValue;
            var markerProgress = _progressSnapshot.GetCurrentProgress(_progressSnapshot.MilestonesPoints[Mathf.Min(markerIndex, _progressSnapshot.MilestonesCount - 1)]) * _maxValue;

            Progress.interactable = false;
            Progress.wholeNumbers = false;
            Progress.maxValue = 1;
            Progress.minValue = 0;
            // With minValue 0 and maxValue 1, the normalized value and the raw value are the same.
            Progress.normalizedValue = currentProgress;
            
            ProgressRequired.interactable = false;
            ProgressRequired.wholeNumbers = false;
            ProgressRequired.maxValue = 1;
            ProgressRequired.minValue = 0;
            ProgressRequired.normalizedValue = markerProgress;

            CurrentText.text = string.Empty;

            var width = Progress.GetComponent<RectTransform>().rect.width;

            // Spreads the markers over the scaled width. For example, a width of 500, a scale of
            // 0.9 and 3 milestones give 150, which puts the markers at x 150, 300 and 450, and the
            // last one sits at the end of the 0.9 range.
            var increment = width * _maxValue / _progressSnapshot.MilestonesCount;

            for (var i = 0; i < _progressSnapshot.MilestonesCount; i++)
            {
                _indicators[i].Text.text = DoubleExtensions.ToQuantityString(_progressSnapshot.MilestonesPoints[i]);
                // A milestone counts as achieved once the points equal or exceed its threshold.
                _indicators[i].SetAchievedColor(Model.Points >= _progressSnapshot.MilestonesPoints[i] ? AchievedColor : UnachievedColor);
                _indicators[i].SetDiamondScale(_diamondSize);
                var transform = _indicators[i].GetComponent<RectTransform>();
                var x = increment * (i + 1);
                transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
            }

            // Applied after the loop so the current milestone's colour and larger scale override
            // the achieved or unachieved styling. Once every milestone is reached none is current.
            if (markerIndex < _progressSnapshot.MilestonesCount)
            {
                _indicators[markerIndex].SetAchievedColor(ActiveColor);
                _indicators[markerIndex].SetDiamondScale(_activeDiamondSize);
            }

            // Uses the same width and scale as the markers, so the score marker lines up with
            // them.
            var currentX = width * currentProgress;
            _currentScoreIndicator.SetProgress(currentX, currentProgress);
            _currentScoreIndicator.SetScore(DoubleExtensions.ToQuantityString(Model.Points));
        }

        protected override void AddListeners()
        {
            // Paired with RemoveUpdate in RemoveListeners, so the per-tick refresh stops when the
            // listeners are removed.
            UpdatesSystem.AddUpdate(UpdateComponents, this);
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            UpdatesSystem.RemoveUpdate(UpdateComponents);
            base.RemoveListeners();
        }
    }

    [System.Serializable]
    public class MtfMilestoneProgressParameters : WidgetParameters
    {
        /// <summary>
        /// Point total and season type from which MtfSystem builds the progress snapshot.
        /// </summary>
        public long Points;
        public MtfSeasonType Type;

        public MtfMilestoneProgressParameters()
        {
        }

        public MtfMilestoneProgressParameters(long points, MtfSeasonType type)
        {
            Points = points;
            Type = type;
        }
    }
}
