/*
 * Drives one list entry for an Mtf season of a given type, regional or alliance. InitializeData
 * fetches the systems, prepares the slot parameters and the button state, then spawns every slot.
 * After that, OnInitialized, ApplyParameters and ranking-update events all call UpdateEntry, which
 * recomputes the buttons, redraws the time bar and picks the solo or alliance layout. The
 * showJoinButton flag is written by InitializeButtonsParameters and read by DisplayAllianceEvent,
 * so the buttons must be recomputed before the layout is chosen. While listeners are active,
 * UpdatesSystem also calls UpdateProgressBar so the remaining-time text stays current.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.GameMenu.Widgets
{
    public class MtfEventEntry : ListEntry<MtfEventEntryModel>
    {
        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        private LabelSlotContent _eventTitle;

        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] private LabelSlotContent _rankLable;

        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] private LabelSlotContent _pogressLabel;

        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] protected LabelSlotContent _rankNumberLabel;
        
        [SlotConstrain(typeof(LabelWidget))]
        [SerializeField] private LabelSlotContent _descriptionLabel;

        [SerializeField, SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _pointsLabel;
        
        [SerializeField, SlotConstrain(typeof(DefaultButtonWidget))]
        protected DefaultButtonSlotContent _eventButton;
        
        [SlotConstrain(typeof(DefaultButtonWidget))]
        [SerializeField] protected DefaultButtonSlotContent _joinButton;

        
        [SlotConstrain(typeof(ProgressBar))]
        [SerializeField] private SlotContent _progressBar;

        [SerializeField, SlotConstrain(typeof(ProgressBar))]
        private SlotContent _pointsBar;

        [SlotConstrain(typeof(ImageWidget))]
        [SerializeField] private ImageSlotContent _pointsBg;
        /// <summary>
        /// Sprite for the points background image, which InitializeData sets to draw sliced with
        /// its centre filled.
        /// </summary>
        [SerializeField] private Sprite _pointsBgSprite;

        /// <summary>
        /// Only _mtfRankingKey and _mtfPointsKey are formatted with a number. The rank keys become
        /// the rank label's LocId, and the rest are shown as plain description text.
        /// </summary>
        [SerializeField, Localize] private LocalizationKey _mtfJoinAllianceKey;
        [SerializeField, Localize] private LocalizationKey _mtfSoloNoRankingKey;
        [SerializeField, Localize] private LocalizationKey _mtfAllianceNoRankingKey;
        [SerializeField, Localize] private LocalizationKey _mtfNoEventKey;
        [SerializeField, Localize] private LocalizationKey _mtfRankingKey;
        [SerializeField, Localize] private LocalizationKey _mtfPointsKey;
        [SerializeField, Localize] private LocalizationKey _mtfYourRank;
        [SerializeField, Localize] private LocalizationKey _mtfAllianceRank;
        
        /// <summary>
        /// Re-fetched on every UpdateProgressBar call and null until the progress bar slot has
        /// spawned.
        /// </summary>
        private ProgressBar _progressBarContent;

        /// <summary>
        /// True for an alliance entry whose player has no alliance, or for any entry without a
        /// season. It decides both the join button's visibility and which alliance description is
        /// shown.
        /// </summary>
        private bool showJoinButton;

        /// <summary>
        /// Assigned only in InitializeData, so ApplyParameters, InitializeButtonsParameters and the
        /// Display methods depend on InitializeData having run first.
        /// </summary>
        private MtfSystem _mtfSystem;
        private LocalizationSystem _localizationSystem;
        
        /// <summary>
        /// Parameters are filled before spawning because the widgets are created from them. The
        /// returned promise resolves once every slot has spawned, and only then can the As&lt;&gt;
        /// lookups in the update methods find their widgets.
        /// </summary>
        protected override IPromise InitializeData()
        {
            _eventTitle.Parameters.LocId = Model.TitleId;
            // These must be fetched before InitializeButtonsParameters, which reads
            // _mtfSystem.Helper for the button styles.
            _mtfSystem = Systems.Get<MtfSystem>();
            _localizationSystem = Systems.Get<LocalizationSystem>();

            _pointsBg.Parameters.Sprite = _pointsBgSprite;
            _pointsBg.Parameters.FillCenter = true;
            _pointsBg.Parameters.ImageType =Image.Type.Sliced;
            
            InitializeButtonsParameters();
            
            
            // The join button always opens the alliance screen; whether it is visible is decided
            // later in DisplayAllianceEvent.
            _joinButton.Parameters.Action = OpenAllianceScreen;


            return Promise.All(
                SpawnContentInLayout(_pointsBg,_pointsBg.Parameters),
                SpawnContentInLayout(_eventTitle, _eventTitle.Parameters),
                SpawnContentInLayout(_eventButton, _eventButton.Parameters),
                SpawnContentInLayout(_joinButton, _joinButton.Parameters),
                SpawnContentInLayout(_rankLable,_rankLable.Parameters),
                SpawnContentInLayout(_pogressLabel,_pogressLabel.Parameters),
                SpawnContentInLayout(_descriptionLabel,_descriptionLabel.Parameters),
                SpawnContentInLayout(_pointsLabel,_pointsLabel.Parameters),
                SpawnContentInLayout(_descriptionLabel,_descriptionLabel.Parameters),
                SpawnContentInLayout(_rankNumberLabel,_rankNumberLabel.Parameters),
                SpawnContentInLayout(_progressBar),
                SpawnContentInLayout(_pointsBar)
        );
        }

        /// <summary>
        /// Bound to the event button only while the entry is enabled. It asks MtfSystem to show the
        /// season of this entry's type.
        /// </summary>
        private void viewEvent()
        {
           Systems.Get<MtfSystem>().ViewMtfEvent(Model.Type);
        }

        #region Initialize Data
        
        private void InitializeButtonsParameters()
        {
            var inAlliance = Systems.Get<AllianceSystem>().IsPlayerInAlliance();
            // Alliance entries use the alliance-rank caption, and every other type uses the
            // personal one.
            _rankLable.Parameters.LocId = Model.Type == MtfSeasonType.Alliance ? _mtfAllianceRank : _mtfYourRank;

            // Because && binds tighter than ||, this reads as "alliance entry and player not in an
            // alliance" or "no season". For example, a regional entry with a season is always
            // enabled, while an alliance entry with a season stays disabled until the player joins
            // an alliance.
            if (Model.Type == MtfSeasonType.Alliance && !inAlliance || Model.Season == null)
            {
                showJoinButton = true;
                // An empty action, so pressing the disabled-style button does nothing.
                _eventButton.Parameters.Action = () => { };
                 _eventButton.Parameters.Style = _mtfSystem.Helper.DisableButtonSytle;
            }
            else
            {
                showJoinButton = false;
                _eventButton.Parameters.Action = viewEvent;
                _eventButton.Parameters.Style = _mtfSystem.Helper.EnableButtonSytle;  
            }
        }
        
        #endregion

        #region UpdateData

        /// <summary>
        /// Recomputes the button state and pushes it onto the spawned button. If the button has not
        /// spawned yet, the new values stay in _eventButton.Parameters.
        /// </summary>
        private void UpdateButtons()
        {
            InitializeButtonsParameters();

            var button = _eventButton.As<DefaultButtonWidget>();
            if (button)
            {
                button.SetAction(_eventButton.Parameters.Action);
                button.ApplyParameters(_eventButton.Parameters);
            }
         
        }

        public void  UpdateProgressBar()
        {
            // The early return lets UpdatesSystem call this method before the bar has spawned.
            _progressBarContent = _progressBar.As<ProgressBar>();
            if (_progressBarContent == null)
            {
                return;
            }

            // With no season, both texts are blanked and the bar is left empty.
            if (Model.Season == null)
            {
                _progressBarContent.SetRightText(string.Empty);
                _progressBarContent.SetLeftText(string.Empty);
                _progressBarContent.SetPrimaryFillValue(0f);
                return;
            }

            var currentTime = TimestampUtil.CurrentTime;
            var timeLeft = Model.Season.EndTime - currentTime;
            // Clamped so that an ended season shows zero instead of a negative time; for example,
            // end 1000 and now 1200 give 0.
            timeLeft = timeLeft > 0 ? timeLeft : 0;
            var timeText = Systems.Get<MillenniumLocalizationSystem>().FormattedNumber(timeLeft, "value_time_none");
            _progressBarContent.SetRightText(timeText);
            _progressBarContent.SetLeftText(string.Empty);

            // The fill is the time elapsed since the season started divided by the season's full
            // length.
            var progress = (currentTime - Model.Season.StartTime)/ (Model.Season.EndTime - Model.Season.StartTime);
            _progressBarContent.SetPrimaryFillValue((float) progress); 
        }

        /// <summary>
        /// The position is passed as the argument when formatting _mtfRankingKey.
        /// </summary>
        private void DisplayRank(long position)
        {
            _rankNumberLabel.As<LabelWidget>().Visible = true;
            _rankNumberLabel.As<LabelWidget>().SetText(_localizationSystem.Text(_mtfRankingKey, position));
        }

        private void HiddeRank()
        {
            _rankNumberLabel.As<LabelWidget>().Visible = false;
        }

        /// <summary>
        /// The bar's fill comes from a helper snapshot for this entry's type and point total, so
        /// its scale is whatever that snapshot defines. The background image is shown here with the
        /// bar and hidden with it in HiddePoints.
        /// </summary>
        private void DisplayPoints(long points)
        {
            var progressSnapShot = Systems.Get<MtfSystem>().Helper.GetMtfProgressSnapshot(Model.Type, points);
            
            _pointsLabel.As<LabelWidget>().SetText(_localizationSystem.Text(_mtfPointsKey,points));
            _pointsLabel.As<LabelWidget>().Visible = true;
            
            _pointsBar.As<ProgressBar>().Visible = true;
            _pointsBar.As<ProgressBar>().SetPrimaryFillValue(progressSnapShot.GetCurrentProgress(points));
            
            _pointsBg.As<ImageWidget>().Visible = true;
        }

        private void HiddePoints()
        {
            _pointsLabel.As<LabelWidget>().Visible = false;
            _pointsBar.As<ProgressBar>().Visible = false;

            _pointsBg.As<ImageWidget>().Visible = false;
        }

        private void DisplayDescription(string description)
        {
            _descriptionLabel.As<LabelWidget>().Visible = true;
            _descriptionLabel.As<LabelWidget>().SetText(description);
        }

        private void HiddeDescription()
        {
             _descriptionLabel.As<LabelWidget>().Visible = false;
        }

        /// <summary>
        /// Solo entries never show the join button.
        /// </summary>
        private void DisplaySoloEvent()
        {
            _joinButton.As<DefaultButtonWidget>().Visible = false;

            if (Model.Season == null)
            {
                HiddeRank();
                HiddePoints();
                DisplayDescription(_localizationSystem.Text(_mtfNoEventKey));
                return;
            }
                 
            // Rank and points appear only when there is a player ranking with positive points. A
            // ranking with 0 points, whatever its position, falls through to the no-ranking text.
            if (Model.Season.PlayerRanking != null && Model.Season.PlayerRanking.TotalPoints > 0)
            {
                var rank = Model.Season.PlayerRanking.Position;
                var points = Model.Season.PlayerRanking.TotalPoints;

                DisplayRank(rank);
                DisplayPoints(points);
                _descriptionLabel.As<LabelWidget>().Visible = false;
            }
            else
            {
                HiddeRank();
                HiddePoints();
                DisplayDescription(_localizationSystem.Text(_mtfSoloNoRankingKey));
            }
        }

        private void DisplayAllianceEvent()
        {
            if (Model.Season == null)
            {
                HiddeRank();
                HiddePoints();
                DisplayDescription(_localizationSystem.Text(_mtfNoEventKey));
                _joinButton.As<DefaultButtonWidget>().Visible = false;
                return;
            }
            
            
            // Same rule as the solo case, but applied to the alliance ranking.
            if (Model.Season.AllianceRanking != null && Model.Season.AllianceRanking.TotalPoints > 0)
            {
                var rank = Model.Season.AllianceRanking.Position;
                var points = Model.Season.AllianceRanking.TotalPoints;

                DisplayRank(rank);
                DisplayPoints(points);
                HiddeDescription();
                _joinButton.As<DefaultButtonWidget>().Visible = false;
            }
            else
            {
                HiddeRank();
                HiddePoints();
                
                // Which key is used follows showJoinButton: a player outside an alliance sees the
                // join prompt, while a member whose alliance has no points sees the no-ranking
                // text.
                if (showJoinButton)
                {
                    DisplayDescription(_localizationSystem.Text(_mtfJoinAllianceKey));
                }
                else
                {
                    DisplayDescription(_localizationSystem.Text(_mtfAllianceNoRankingKey));
                }
                _joinButton.As<DefaultButtonWidget>().Visible = showJoinButton;
            }
        }


        /// <summary>
        /// UpdateButtons runs first so that showJoinButton is current before DisplayAllianceEvent
        /// reads it. Types other than Regional and Alliance get only the buttons and the time bar.
        /// </summary>
        protected void UpdateEntry()
        {
            UpdateButtons();
            UpdateProgressBar();

            if (Model.Type == MtfSeasonType.Regional)
            { 
                DisplaySoloEvent();
            }
            
            if (Model.Type == MtfSeasonType.Alliance)
            {
                DisplayAllianceEvent();
            }

        }

        #endregion


        /// <summary>
        /// Runs after spawning: both buttons are moved to their parent's local origin, then the
        /// first full refresh runs, followed by the base UpdateState.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();

            _eventButton.As<DefaultButtonWidget>().GetComponent<RectTransform>().localPosition = new Vector3(0,0);
            _joinButton.As<DefaultButtonWidget>().GetComponent<RectTransform>().localPosition = new Vector3(0,0);

            UpdateEntry();
            UpdateState();
        }
        
        #region Alliance Button

    
        private void OpenAllianceScreen()
        {
            EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToAllianceScreen, 0));
        }

        #endregion
        

        #region OnEvent

        /// <summary>
        /// Replaces the season with MtfSystem's current one before refreshing, so the entry always
        /// follows that season.
        /// </summary>
        private void OnRankingUpdate(MtfRankingsUpdateNecessaryEvent  mtfRankingsUpdateNecessaryEvent)
        {
           Model.Season = _mtfSystem.CurrentSeason;
           UpdateEntry();
        }
       

        #endregion

        /// <summary>
        /// UpdateProgressBar is registered with this entry as its owner, and RemoveListeners
        /// unregisters it together with the ranking listener.
        /// </summary>
        protected override void AddListeners()
        {
            UpdatesSystem.AddUpdate(UpdateProgressBar, this);
            base.AddListeners();

            this.Listeners().Add<MtfRankingsUpdateNecessaryEvent>(OnRankingUpdate);

        }

        protected override void RemoveListeners()
        {
            UpdatesSystem.RemoveUpdate(UpdateProgressBar);
            base.RemoveListeners();

            this.Listeners().Remove<MtfRankingsUpdateNecessaryEvent>(OnRankingUpdate);
        }

        /// <summary>
        /// After the base class applies the new model, Season is overwritten with MtfSystem's
        /// current season, so the Season in the incoming parameters is not what gets displayed.
        /// </summary>
        public override void ApplyParameters(MtfEventEntryModel parameters)
        {
            base.ApplyParameters(parameters);
            Model.Season = _mtfSystem.CurrentSeason;
            UpdateEntry();
        }
    }
    
    
    /// <summary>
    /// Model for one entry: a null Season means there is no current season, TitleId supplies the
    /// title label, and Type selects the solo or alliance layout.
    /// </summary>
    public class MtfEventEntryModel : WidgetParameters
    {
        public MtfSeason Season;
        public LocalizationKey TitleId;
        public MtfSeasonType Type;
    }
}
