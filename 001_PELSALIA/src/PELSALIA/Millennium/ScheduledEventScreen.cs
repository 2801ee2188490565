/*
 * Shows one scheduled event as a tabbed screen with an action bar and a header. In Awake,
 * ScheduledEventScreen maps lower-cased name ids to go-to actions. In InitializeData, it looks up
 * the event's characteristics to pick the tabs, wire and style the ranking and go-to buttons, and
 * spawn the action bar and header alongside base initialization. ScheduledEventScreenHeader shows
 * rank or points depending on the event type, a banner and a boosted marker. It also shows a
 * countdown, refreshed by an update handler that runs between AddListeners and RemoveListeners.
 * Both classes read the protobuf event from their parameters.
 */
namespace PELSALIA.Millennium
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ElroRia.Moonshots.Shared;

    using UnityEngine;
    using UnityEngine.Serialization;

    using Object = UnityEngine.Object;

    [Serializable]
    public class ScheduledEventScreen : ScreenWithTabs<ScheduledEventScreenParameters>
    {
        /// <summary>
        /// Positions in ActionBar.Parameters.Buttons, so the serialized bar must list the ranking
        /// button first and the go-to button second.
        /// </summary>
        private const int RANKING_BUTTON_INDEX = 0;
        private const int GO_TO_BUTTON_INDEX = 1;

        [SerializeField]
        [SlotConstrain(typeof(ScheduledEventScreenHeader))]
        protected SlotContent Header;

        [SerializeField]
        [SlotConstrain(typeof(GenericActionBar))]
        protected GenericActionBarSlotContent ActionBar;

        /// <summary>
        /// Tab prefab lists per event type. InitializeData replaces the screen's tabs with the list
        /// for the current type, and First() there throws InvalidOperationException if that list is
        /// empty.
        /// </summary>
        [SerializeField]
        private ScheduledEventTypeWidgetsDictionary _entryTabs;

        /// <summary>
        /// Each go-to action can list several name ids, and Awake indexes it under every one of
        /// them.
        /// </summary>
        [SerializeField]
        private List<ScheduledEventGoToAction> _goToActions;

        [SerializeField]
        private DefaultButtonStyleConfig _goToDefaultStyle;

        [SerializeField]
        private DefaultButtonStyleConfig _goToMtxStyle;

        private ScheduledEventsSystem _scheduledEventsSystem;

        /// <summary>
        /// Keys are lower-cased name ids. When two actions share an id, the later one in
        /// _goToActions wins, because the indexer overwrites; two actions both listing "Arena"
        /// leave the second under "arena".
        /// </summary>
        private Dictionary<string, ScheduledEventGoToAction> _actions;

        /// <summary>
        /// Reads the system cached in Awake and the event in the model, so it only works once Awake
        /// has run.
        /// </summary>
        public override string Title => this._scheduledEventsSystem.Helper.GetTitle(this.Model.ScheduledEvent);

        protected override void Awake()
        {
            this._scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();

            this._actions = new Dictionary<string, ScheduledEventGoToAction>();
            for (var i = 0; i < this._goToActions.Count; i++)
            {
                var action = this._goToActions[i];
                for (var j = 0; j < action.NameIds.Count; j++)
                {
                    this._actions[action.NameIds[j].ToLower()] = action;
                }
            }

            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            var eventCharacteristics =
                this._scheduledEventsSystem.GetEventCharacteristics(
                    this.Model.ScheduledEvent.Id.EventCharacteristicWodId);

            // If no characteristics are found, the serialized tabs, default tab and button
            // settings are left as they are, and no button actions are wired here.
            if (eventCharacteristics != null)
            {
                var eventType = eventCharacteristics.EventType;

                // Clearing first leaves only the tabs for this event type, and the first of them
                // becomes the default tab.
                this._tabPrefabs.Clear();
                this._tabPrefabs.AddRange(this._entryTabs[eventType]);
                this._defaultTabPrefab = this._tabPrefabs.First();

                // These assignments change the parameters that SpawnContentInLayout reads below,
                // so they must happen before the action bar is spawned.
                this.ActionBar.Parameters.Buttons[RANKING_BUTTON_INDEX].Action = this.OnRankingButtonPressed;
                this.ActionBar.Parameters.Buttons[GO_TO_BUTTON_INDEX].Action = this.OnGoToButtonPressed;
                // Personal events get the MTX style on the go-to button and hide the ranking
                // button. Every other type keeps ranking visible and uses the default go-to style.
                this.ActionBar.Parameters.Buttons[GO_TO_BUTTON_INDEX].Style = eventType == EventCharacteristicsType.Personal ? this._goToMtxStyle : this._goToDefaultStyle;
                this.ActionBar.Parameters.Buttons[RANKING_BUTTON_INDEX].Visible = eventCharacteristics.EventType != EventCharacteristicsType.Personal;
            }

            // The three promises run together, and the header receives new entry parameters built
            // from the same scheduled event.
            return Promise.All(
                              base.InitializeData(),
                              this.SpawnContentInLayout(this.ActionBar, this.ActionBar.Parameters),
                              this.SpawnContentInLayout(
                                  this.Header,
                                  new ScheduledEventEntryParameters().Set(this.Model.ScheduledEvent)));
        }

        private void OnRankingButtonPressed()
        {
            this._scheduledEventsSystem.Helper.ShowRankingScreen(this.Model.ScheduledEvent);
        }

        private void OnGoToButtonPressed()
        {
            // Characteristics are fetched again at press time. If they are missing, or no action
            // is registered under their lower-cased name, the press does nothing.
            var eventCharacteristics =
                this._scheduledEventsSystem.GetEventCharacteristics(
                    this.Model.ScheduledEvent.Id.EventCharacteristicWodId);

            if (eventCharacteristics != null)
            {
                // The lookup key is lower-cased to match the map keys built in Awake.
                this._actions.TryGetValue(eventCharacteristics.Name.ToLower(), out var action);
                if (action != null)
                {
                    action.GoToAction(this.Model.ScheduledEvent);
                }
            }
        }
    }

    /// <summary>
    /// Header for a scheduled event screen. Its slots are filled in InitializeData, and the status
    /// and countdown are first written in OnInitialized.
    /// </summary>
    public class ScheduledEventScreenHeader : Widget<ScheduledEventEntryParameters>
    {
        /// <summary>
        /// Passed with UpdateTimer to CreateUpdateHandler. Only the countdown is refreshed on this
        /// schedule, not the rank and points.
        /// </summary>
        private const float UPDATE_FREQUENCY = 1.0f;

        /// <summary>
        /// FormerlySerializedAs lets Unity load values stored under the listed name into this
        /// field; the same holds for the two fields below.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_rankTitle")]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _leftTitle;

        [SerializeField]
        [FormerlySerializedAs("_rankText")]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _leftText0;

        [SerializeField]
        [FormerlySerializedAs("_pointsText")]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _leftText1;
        
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _endsInTitle;
        [SerializeField]
        [SlotConstrain(typeof(LabelWidget))]
        protected LabelSlotContent _endsInText;
        [SerializeField]
        [SlotConstrain(typeof(ImageWidget))]
        protected ImageSlotContent _headerImage;

        [SerializeField]
        private LocalizationKey _rankSoloKey;

        [SerializeField]
        private LocalizationKey _rankAllianceKey;
        
        [SerializeField]
        private LocalizationKey _pointsTitleKey;
        
        [SerializeField]
        private LocalizationKey _rankFormatKey;
        
        [SerializeField]
        private LocalizationKey _pointsFormatKey;
        
        [SerializeField]
        private LocalizationKey _unknownKey;

        /// <summary>
        /// Whether this widget spawns is decided by its AutoSpawn flag, set in InitializeData; it
        /// is not in the spawn list there.
        /// </summary>
        [SerializeField]
        private WidgetParametersSlotContentBehaviour _boostedWidget;

        private ScheduledEventsSystem _scheduledEventsSystem;

        private Affixes _affixes;

        private UpdateHandler _updateHandler;
        
        /// <summary>
        /// Set only when characteristics are found. Otherwise it keeps the enum's default value,
        /// and UpdateStatus still branches on it.
        /// </summary>
        private EventCharacteristicsType _eventType;

        protected override void Awake()
        {
            this._scheduledEventsSystem = Systems.Get<ScheduledEventsSystem>();
            this._affixes = Systems.Get<IAffixesHolder>().Affixes;

            // Created once here. AddListeners starts it and RemoveListeners stops it, so the
            // countdown ticks only while listeners are active.
            this._updateHandler = this.CreateUpdateHandler(this.UpdateTimer, UPDATE_FREQUENCY);
            
            base.Awake();
        }

        protected override IPromise InitializeData()
        {
            // Like the screen, missing characteristics leave the serialized defaults in place.
            var eventCharacteristics = this._scheduledEventsSystem.GetEventCharacteristics(this.Model.ScheduledEvent.Id.EventCharacteristicWodId);
            if (eventCharacteristics != null)
            {
                this._eventType = eventCharacteristics.EventType;

                // Personal events title the left column with points, alliance events with the
                // alliance rank key, and any other type with the solo rank key.
                if (this._eventType == EventCharacteristicsType.Personal)
                {
                    this._leftTitle.Parameters.LocId = this._pointsTitleKey; 
                }
                else
                {
                    this._leftTitle.Parameters.LocId = this._eventType == EventCharacteristicsType.Alliance
                        ? this._rankAllianceKey
                        : this._rankSoloKey;
                }

                // The banner sprite id is the event name run through the banner affix format.
                this._headerImage.Parameters.SpriteId = this._affixes.Banner.Format(eventCharacteristics.Name);
            }

            // Set whether or not characteristics were found, since it depends only on the event.
            this._boostedWidget.AutoSpawn = this._scheduledEventsSystem.MtxHelper.IsBoosted(this.Model.ScheduledEvent);

            return Promise.All(
                              this.SpawnContentInLayout(this._leftTitle, this._leftTitle.Parameters),
                              this.SpawnContentInLayout(this._leftText0, this._leftText0.Parameters),
                              this.SpawnContentInLayout(this._leftText1, this._leftText1.Parameters),
                              this.SpawnContentInLayout(this._endsInTitle, this._endsInTitle.Parameters),
                              this.SpawnContentInLayout(this._endsInText, this._endsInText.Parameters),
                              this.SpawnContentInLayout(this._headerImage, this._headerImage.Parameters));
        }

        /// <summary>
        /// Fills the countdown and the rank and points labels once, after the slots have spawned.
        /// The rank and points labels are written only here and are not refreshed by the timer.
        /// </summary>
        public override void OnInitialized()
        {
            base.OnInitialized();
            this.UpdateScreen();
        }

        protected override void AddListeners()
        {
            this._updateHandler.StartUpdate();
            
            base.AddListeners();
        }

        protected override void RemoveListeners()
        {
            // Removes every listener registered through Listeners() before the update handler
            // stops.
            this.Listeners().RemoveAll();

            this._updateHandler.StopUpdate();
            
            base.RemoveListeners();
        }

        private void UpdateTimer()
        {
            // The tick is skipped while the label is unavailable or any part of the event it reads
            // is null.
            var endsInText = this._endsInText.As<LabelWidget>();
            if (endsInText != null
                && this.Model != null
                && this.Model.ScheduledEvent != null
                && this.Model.ScheduledEvent.Id != null
                && this.Model.ScheduledEvent.Timing != null)
            {
                // Remaining time is clamped at zero. With an end time of 1000 and a current time
                // of 1200, the difference is -200, so the label shows zero instead of a negative
                // span.
                var timeRemaining = Math.Max(this._scheduledEventsSystem.Helper.GetEndTime(this.Model.ScheduledEvent) - TimestampUtil.CurrentTime, 0);
                endsInText.SetText(timeRemaining.ToTimeString());
            }
        }

        private void UpdateStatus()
        {
            // The ranking may be null, and each label then falls back to the unknown key's text.
            var ranking = this.Model.ScheduledEvent.Ranking;

            
            if (this._eventType == EventCharacteristicsType.Personal)
            {
                this._leftText0.As<LabelWidget>().SetText(ranking != null ? this._pointsFormatKey.Text(ranking.EventPoints) : this._unknownKey.Text());
                // Personal events show no rank, so the second label is cleared.
                this._leftText1.As<LabelWidget>().SetText(string.Empty);
            }
            else
            {
                // A rank of 0 or less counts as unknown. With EventRank 0 the first label shows
                // the unknown text, while the points still show in the second label.
                this._leftText0.As<LabelWidget>().SetText(ranking != null && ranking.EventRank>0 ? this._rankFormatKey.Text(ranking.EventRank) : this._unknownKey.Text());
                this._leftText1.As<LabelWidget>().SetText(ranking != null ? this._pointsFormatKey.Text(ranking.EventPoints) : this._unknownKey.Text());
            }
        }

        private void UpdateScreen()
        {
            this.UpdateTimer();
            this.UpdateStatus();
        }
    }

    /// <summary>
    /// Screen parameters carrying the protobuf scheduled event; Set stores it and returns the
    /// parameters for chaining.
    /// </summary>
    public class ScheduledEventScreenParameters : ScreenWithTabsParameters
    {
        public Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent ScheduledEvent;
        public ScheduledEventScreenParameters Set(Com.Elroria.Millennium.Protobuf.Events.ScheduledEvent scheduledEvent)
        {
            this.ScheduledEvent = scheduledEvent;
            return this;
        }
    }

}
