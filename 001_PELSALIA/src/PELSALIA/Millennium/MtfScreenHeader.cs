/*
 * A header widget for a season screen. It shows a season title, the rank and points lines, a
 * countdown to season end and an image. Awake looks up the systems and creates an update handler
 * that ticks UpdateTimer. InitializeData chooses the title key from Model.Type and spawns all six
 * slots, and OnInitialized then fills the labels once. AddListeners subscribes to season and
 * points events and starts the ticking, while RemoveListeners undoes both, so the labels are only
 * refreshed between those two calls.
 */
using UnityEngine;
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium
{
    [System.Serializable]
    public class MtfScreenHeader : Widget<MtfScreenHeaderParameters>
    {
        #region Const.

        /// <summary>
        /// Interval handed to the update handler in Awake; UpdateTimer rewrites the countdown label
        /// at this rate.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1.0f;

        #endregion

        #region Fields

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _leftFirstLine;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _leftSecondLine;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _leftThirdLine;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _rightFirstLine;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _rightSecondLine;

        [SerializeField, SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent _headerImage;
        [SerializeField]
        private LocalizationKey _allianceLocalizationKey;

        [SerializeField]
        private LocalizationKey _soloLocalizationKey;

        [SerializeField]
        private LocalizationKey _rankLocalizationKey;

        [SerializeField]
        private LocalizationKey _pointsLocalizationKey;

        [SerializeField]
        private ColorReference _highlightTextColor;

        private MtfSystem _mtfSystem;
        private LocalizationSystem _localizationSystem;
        /// <summary>
        /// Created in Awake and only started in AddListeners and stopped in RemoveListeners, so the
        /// countdown ticks only while listeners are attached.
        /// </summary>
        private UpdateHandler _updateHandler;
        #endregion


        #region Life cycle

        protected override void Awake()
        {
            // The systems and the handler are set up before base.Awake runs.
            _mtfSystem = Systems.Get<MtfSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();
            _updateHandler = this.CreateUpdateHandler(UpdateTimer, UPDATE_FREQUENCY);
            base.Awake();
        }

        /// <summary>
        /// Spawn our content.
        /// </summary>
        protected override IPromise InitializeData()
        {
            // Change alliance localization key if it is for a solo season
            if (Model.Type == MtfSeasonType.Alliance)
            {
                // Only the first left line changes with the season type; every other slot keeps
                // the parameters it was serialized with.
                _leftFirstLine.Parameters.LocId = _allianceLocalizationKey;
            }
            else
            {
                _leftFirstLine.Parameters.LocId = _soloLocalizationKey;
            }
            // All six slots spawn together and the promise resolves once every one has finished;
            // UpdateScreen later calls As<LabelWidget> on these slots, so it relies on them being
            // spawned.
            return Promise.All(
                    SpawnContentInLayout(_leftFirstLine, _leftFirstLine.Parameters),
                    SpawnContentInLayout(_leftSecondLine, _leftSecondLine.Parameters),
                    SpawnContentInLayout(_leftThirdLine, _leftThirdLine.Parameters),
                    SpawnContentInLayout(_rightFirstLine, _rightFirstLine.Parameters),
                    SpawnContentInLayout(_rightSecondLine, _rightSecondLine.Parameters),
                    SpawnContentInLayout(_headerImage, _headerImage.Parameters)
                );
        }

        public override void OnInitialized()
        {
            base.OnInitialized();
            // Fill the countdown and the rank and points lines at once, instead of waiting for the
            // first tick or event.
            UpdateScreen();
        }

        #endregion

        #region Events

        protected override void AddListeners()
        {
            // A season change refreshes both the timer and the status, while a points update
            // refreshes only the rank and points lines.
            this.Listeners()
                .Add<CurrentMtfSeasonUpdatedEvent>(OnCurrentSeasonUpdated)
                .Add<MtfUpdatedPointsEvent>(OnUpdatePoints);
            _updateHandler.StartUpdate();
            base.AddListeners();
        }

        private void OnUpdatePoints(MtfUpdatedPointsEvent mtfRankingsUpdateNecessaryEvent)
        {
            UpdateStatus();
        }

        protected override void RemoveListeners()
        {
            // Clears every listener registered through Listeners(), then stops the timer so no
            // tick reaches the labels after removal.
            this.Listeners().RemoveAll();
            _updateHandler.StopUpdate();
            base.RemoveListeners();
        }

        private void OnCurrentSeasonUpdated(CurrentMtfSeasonUpdatedEvent eventData)
        {
            UpdateScreen();
        }

        private void UpdateTimer()
        {
            // Negative remainders clamp to zero: with EndTime 1000 and CurrentTime 1060 the result
            // is -60, so the label shows zero instead of a negative time.
            var remainingTime = _mtfSystem.CurrentSeason.EndTime - TimestampUtil.CurrentTime;
            if (remainingTime < 0)
            {
                remainingTime = 0;
            }

            _rightSecondLine.As<LabelWidget>().SetText(remainingTime.ToTimeString());
        }

        private void UpdateStatus()
        {
            // -1 marks "no ranking": if the ranking for this season type is null, both values stay
            // -1 and both lines are cleared below.
            long points = -1;
            long position = -1;
            if (Model.Type == MtfSeasonType.Alliance)
            {
                if (_mtfSystem.CurrentSeason.AllianceRanking != null)
                {
                    position = _mtfSystem.CurrentSeason.AllianceRanking.Position;
                    points = _mtfSystem.CurrentSeason.AllianceRanking.TotalPoints;
                }
            }
            else
            {
                if (_mtfSystem.CurrentSeason.PlayerRanking != null)
                {
                    position = _mtfSystem.CurrentSeason.PlayerRanking.Position;
                    points = _mtfSystem.CurrentSeason.PlayerRanking.TotalPoints;
                }
            }

            // Only positive values are shown. With position 12 and points 0, the second line gets
            // the formatted rank text and the third line is set empty.
            var position1 = position > 0 ? _localizationSystem.Text(_rankLocalizationKey, position) : string.Empty;
            var position2 = points > 0 ? _localizationSystem.Text(_pointsLocalizationKey, points) : string.Empty;
            _leftSecondLine.As<LabelWidget>().SetText(position1);
            _leftThirdLine.As<LabelWidget>().SetText(position2);
        }

        private void UpdateScreen()
        {
            // The shared refresh used on first display and on a season change.
            UpdateTimer();
            UpdateStatus();
        }
        #endregion
    }
}
