/*
 * Runs the prospecting footer panel: probe counts with a refill countdown, the scan cooldown and
 * cost button, probe selection, the found-treasures dialog, and flying treasure feedback entries.
 * InitializeData fetches the systems, selects the basic probe and spawns the child widgets.
 * AddListeners then starts a periodic update handler that calls UpdateProbes, which refreshes
 * every label and button. Three flags (_requestingScan, _updatingStats, _requestingCosts) hold
 * back repeat requests until the matching server event clears them. Info-box open and close events
 * collapse or expand the panel through its Tweener.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium;
using ElroRia.Millenium.Consumables.Widgets;
using ElroRia.Millenium.GameResources;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.PlayerBase.Events;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Prospecting.Widgets.TreasuresDialog;
using ElroRia.Millenium.WorldMap.Widgets.Events;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;
using Math = System.Math;
using TimeSpan = System.TimeSpan;

namespace ElroRia.Millenium.WorldMap.Widgets
{
    [RequireComponent(typeof(CanvasGroup))]
    public class ProspectingFooterWidget : Widget<WidgetParameters>
    {
        #region SERIALIZE FIELDS

        [SerializeField]
        protected LocalizationKey FreeTextId;

	    [SerializeField]
	    private AssetReference _insufficientHardcurrencySlotDialog;

	    [SerializeField]
	    protected RectTransform TargetPos;

	    [SerializeField]
	    [SlotConstrain(typeof(LabelWidget))]
	    protected LabelSlotContent ScanTitle;

	    [SlotConstrain(typeof(LabelWidget))]
	    [SerializeField]
	    protected LabelSlotContent ProbeSelectionTitle;

	    [SlotConstrain(typeof(DefaultButtonWidget))]
	    [SerializeField]
	    protected DefaultButtonSlotContent ScanAreaButton;

	    [SlotConstrain(typeof(LabelWidget))]
	    [SerializeField]
	    protected LabelSlotContent ScanCooldownCountdown;

	    [SerializeField]
	    [SlotConstrain(typeof(ExpandingButton))]
	    protected ExpandingButtonSlotContent BasicProbeButton;

	    [SlotConstrain(typeof(LabelWidget))]
	    [SerializeField]
	    protected LabelSlotContent BasicCooldownCountdown;

	    [SlotConstrain(typeof(LabelWidget))]
	    [SerializeField]
	    protected LabelSlotContent PremiumCooldownCountdown;

	    [SerializeField]
	    [SlotConstrain(typeof(ExpandingButton))]
	    protected ExpandingButtonSlotContent PremiumProbeButton;

	    [SlotConstrain(typeof(EntryList))]
	    [SerializeField]
	    protected SlotContent TreasuresList;

            [SerializeField]
            [SlotConstrain(typeof(ExpandingButton))]
            protected ExpandingButtonSlotContent TreasuresListButton;

            [SerializeField]
            [SlotConstrain(typeof(ExpandingButton))]
            protected ExpandingButtonSlotContent TitleBarButton;

            [SlotConstrain(typeof(InformationWidget))]
            [SerializeField]
            protected InformationSlotContent Information;

            [SerializeField]
            protected ExpandingButtonParameters BasicProbeButtonSelected;

            [SerializeField]
            protected ExpandingButtonParameters PremiumProbeButtonSelected;

	    [SerializeField]
	    protected TreasureFeedbackWidget TreasureEntryPrefab;
	    
	    [SerializeField]
	    private AssetReference _treasuresListDialog;

	    [SerializeField]
	    private AssetReference _infoBoxManager;

	    /// <summary>
	    /// Feedback entries spawned in OnShowTreasureFeedbackEvent pile up here and are disposed
	    /// only in Dispose.
	    /// </summary>
	    private Queue<Widget> _treasureEntryToDispose = new Queue<Widget>();
	    #endregion

	    #region PRIVATE MEMBERS
		private ProspectingSystem _prospectingSystem;
		private LocalizationSystem _localizationSystem;
		private UpdateHandler _updateHandler;
		private StatsSystem _statsSystem;
	    private Vector3 _layoutOriginalPosition;
		/// <summary>
		/// Each flag is set when a request is sent and cleared by its server event in AddListeners;
		/// while one is set, the same request is not sent again.
		/// </summary>
		private bool _requestingScan;
		private bool _updatingStats;
		private bool _requestingCosts;
		/// <summary>
		/// Tracks the tween direction; it is false while an info box has the panel collapsed.
		/// </summary>
		private bool _expanded = true;

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Stat values are doubles and can be fractional; the fraction of the basic probe amount is
		/// the progress toward the next probe.
		/// </summary>
		public double BasicProbesAmmount
		{
			get { return _statsSystem.GetStatValueById(_prospectingSystem.BasicProbePossessedStatId); }
		}

		public double BasicProbesCapacity
		{
			get { return _statsSystem.GetStatValueById(_prospectingSystem.BasicProbeCapacityStatId); }
		}

		public double PremiumProbesAmmount
		{
			get { return _statsSystem.GetStatValueById(_prospectingSystem.PremiumProbePossessedStatId); }
		}
		#endregion

	    #region INITIALIZATION

	    protected override IPromise InitializeData()
	    {
		    // The handler is created only once and reused if InitializeData runs again.
		    _updateHandler = _updateHandler ?? this.CreateUpdateHandler( UpdateProbes, 1f );
		    _statsSystem = Systems.Get<StatsSystem>();
		    _localizationSystem = Systems.Get<LocalizationSystem>();
		    _prospectingSystem = Systems.Get<ProspectingSystem>();
		    // Every initialization resets the selection to the basic probe.
		    _prospectingSystem.SetSelectedProbe( _prospectingSystem.BasicProbePossessedStatId );

		    return SpawnWidgets();
		}

	    public override void Dispose()
	    {
		    // Dispose queued feedback entries before the base class tears down the widget.
		    while ( _treasureEntryToDispose.Count > 0 )
		    {
				Widget widgetToDispose = _treasureEntryToDispose.Dequeue();
			    widgetToDispose.Dispose();
		    }
		    base.Dispose();
	    }

        protected override void AddListeners()
        {
            this.Listeners().Add<GameStateChangedEvent>(OnChangeGameStateEvent)
				.Add<ShowTreasureFeedbackEvent>(OnShowTreasureFeedbackEvent)
				.Add<InfoBoxOpenedEvent>(OnInfoBoxOpenedEvent)
				.Add<InfoBoxClosedEvent>(OnInfoBoxClosedEvent)

		        // Some sort of operations success? we can stop requesting on UI level
				.Add<ServerScanableWorldmapObjectsUpdatedEvent>( _ => _requestingScan = false )
				.Add<ServerStatsUpdatedEvent>( _ => _updatingStats = false )
				.Add<ServerProspectingUpdateEvent>( _ => _requestingCosts = false );

			base.AddListeners();
			// The handler is created in InitializeData, so this assumes InitializeData has already
			// run; updates run only until RemoveListeners stops them.
			_updateHandler.StartUpdate();
      }

        protected override void RemoveListeners()
        {
            this.Listeners().RemoveAll();
            base.RemoveListeners();
            _updateHandler.StopUpdate();
        }

	    private IPromise SpawnWidgets()
	    {
			// Button actions are set on the Parameters objects before those objects are handed to
			// the spawns below.
			ScanAreaButton.Parameters.Action = ScanAreaButtonPressed;
			BasicProbeButton.Parameters.Action = ()=> OnProbeSelected(_prospectingSystem.BasicProbePossessedStatId);
			PremiumProbeButton.Parameters.Action = ()=> OnProbeSelected(_prospectingSystem.PremiumProbePossessedStatId);
		    TreasuresListButton.Parameters.Action = OpenTreasuresDialog;
		    TitleBarButton.Parameters.Action = OnTitleBarClicked;

            // ScanCooldownCountdown is not spawned here; UpdateScanCooldownCountdown spawns it
            // lazily once scan costs exist.
            IPromise[] promises = {
				SpawnContentInLayout( Information, Information.Parameters ),
				SpawnContentInLayout( ScanTitle, ScanTitle.Parameters ),
			    SpawnContentInLayout( ProbeSelectionTitle, ProbeSelectionTitle.Parameters ),
                SpawnContentInLayout( ScanAreaButton, ScanAreaButton.Parameters ),
                SpawnContentInLayout( BasicProbeButton, BasicProbeButton.Parameters ),
			    SpawnContentInLayout( PremiumCooldownCountdown, PremiumCooldownCountdown.Parameters ),
			    SpawnContentInLayout( PremiumProbeButton, PremiumProbeButton.Parameters ),
			    SpawnContentInLayout( BasicCooldownCountdown, BasicCooldownCountdown.Parameters ),
			    SpawnContentInLayout( TreasuresListButton, TreasuresListButton.Parameters ),
                SpawnContentInLayout( TitleBarButton, TitleBarButton.Parameters )
            };

            IPromise allWidgetsSpawned = Promise.All( promises );

            return allWidgetsSpawned;
        }

	    public override void OnInitialized()
	    {
		    // Clears any request flag left set from an earlier open, so the buttons and queries
		    // are not blocked.
		    _requestingScan = _updatingStats = _requestingCosts = false;
		    UpdateProbes();
		    GetComponent<Tweener>().Play();
		    _expanded = true;

		    base.OnInitialized();
	    }

		private void OnInfoBoxOpenedEvent(InfoBoxOpenedEvent eventData)
		{
			// Plays the tween backwards to collapse the panel, and moves the great-grandparent
			// transform to last sibling so it draws above its siblings.
			GetComponent<Tweener>().ResumeBackward();
			_expanded = false;
			transform.parent.parent.parent.SetAsLastSibling();
		}

	    private void OnInfoBoxClosedEvent( InfoBoxClosedEvent eventData )
	    {
		    GetComponent<Tweener>().Play();
		    _expanded = true;
	    }

		#endregion

		#region EVENT HANDLING

		private void OnChangeGameStateEvent(GameStateChangedEvent eventData)
        {
	        switch (eventData.ActiveGameState)
	        {
		        case GameStateEnum.PROSPECTING:
			        UpdateProbes();
			        break;
	        }
        }

	    private void OnShowTreasureFeedbackEvent(ShowTreasureFeedbackEvent eventData)
	    {
		    Vector3 screenPosition = Camera.main.WorldToScreenPoint( eventData.WorldPosition );
			// The entry starts at the screen projection of the treasure's world position and is
			// given the TreasuresList slot as its target.
			Transform targetTransform = _layoutInstance.GetSlot( TreasuresList.SlotId ).transform;

		    var model = new TreasureFeedbackWidgetModel
		    {
				TargetTransform = targetTransform,
				ConsumableWodId = eventData.RewardWodId
		    };

		    AssetProvider.GetWidget(TreasureEntryPrefab, model, transform)
			    .Then(instance =>
			    {
				    instance.transform.position = screenPosition;
					_treasureEntryToDispose.Enqueue( instance );
					EventsManager.SendEvent<TreasureFeedbackShowedEvent>( null );
			    });
	    }

		 

		private void OnTitleBarClicked() 
		{
			// This only acts while the panel is collapsed: it asks for the info box manager widget
			// to close.
			if (!_expanded)
			{
				EventsManager.SendEvent( new CloseWidget().Set( _infoBoxManager.AssetName ) );
			}
		}

		private void OpenTreasuresDialog()
	    {
		    // With no found treasures, no dialog opens.
		    if ( _prospectingSystem.ProspectingScanGridObjectManager.FoundTreasures.Count > 0 )
		    {
			    List<WorldMapObject> foundEntries = _prospectingSystem.ProspectingScanGridObjectManager.FoundTreasures;

			    List<object> rewardsEntryList = new List<object>();

			    // Flattens every reward of every found treasure into one list, without merging
			    // repeated items; the cast to int drops any fractional amount.
			    for ( int i = 0; i < foundEntries.Count; i++ )
			    {
				    for ( int j = 0; j < foundEntries[i].RevealedTreasureData.TreasureRewards.Count; j++ )
				    {
					    Quantity treasureReward = foundEntries[i].RevealedTreasureData.TreasureRewards[j];
					    rewardsEntryList.Add(new ConsumableRewardEntryParameters
					    {
						    ItemId = treasureReward.WodId,
						    Action = id =>
						    {

						    },
						    Amount = (int) treasureReward.Amount
					    } );
				    }
			    }
			    
				EventsManager.SendEvent( new OpenDialog().Set( _treasuresListDialog.AssetName, new TreasuresDialogParameters(rewardsEntryList ) ) );
		    }
	    }

        #endregion

        #region INTERNAL FUNCTIONS

	    private void UpdateProbes()
		{
            bool isPremiumProbeSelected = _prospectingSystem.IsSelectedProbePremium();

			// Swaps parameter sets so that the selected probe's button uses its "Selected" look
			// and the other uses its normal parameters.
			PremiumProbeButton.As<ExpandingButton>().ApplyParameters( isPremiumProbeSelected ? PremiumProbeButtonSelected : PremiumProbeButton.Parameters );
			BasicProbeButton.As<ExpandingButton>().ApplyParameters( isPremiumProbeSelected ? BasicProbeButton.Parameters : BasicProbeButtonSelected );

			UpdateScanCooldownCountdown();

			// The refill countdown shows only while basic probes are below capacity and the
			// first-time experience is off.
			bool fillingBasicProbes = BasicProbesAmmount < BasicProbesCapacity && !Systems.Get<MillenniumNetworkSystem>().FirstTimeExperienceEnabled;
			string suffix = string.Empty;
	        if ( fillingBasicProbes )
	        {
		        // The cast truncates, so 125.7 s becomes 125 and shows as "02:05"; only the
		        // minutes and seconds parts are shown, so 3725 s also shows "02:05".
		        TimeSpan remainingTime = TimeSpan.FromSeconds( ( int ) GetTimeTillNextFreeProbe() );

		        suffix = "\n" + string.Format(
			        "{0:D2}:{1:D2}", remainingTime.Minutes, remainingTime.Seconds );
	        }

			// Shows floored amount over capacity, for example 3.6 and 10 give "3/10", followed by
			// the countdown on a new line when refilling.
			BasicCooldownCountdown.As<LabelWidget>().SetText( $"{_localizationSystem.Number( Math.Floor( BasicProbesAmmount ), 0 )}/{_localizationSystem.Number( Math.Floor( BasicProbesCapacity ), 0 )}{suffix}" );
            // Calls GetTimeTillNextFreeProbe a second time; once it reaches zero, a base query is
            // sent on each update until the amount rises.
            if ( fillingBasicProbes && GetTimeTillNextFreeProbe() <= 0 )
			{
				EventsManager.SendEvent<PlayerBaseQueryEvent>( null );
			}

			PremiumCooldownCountdown.As<LabelWidget>().SetText( _localizationSystem.Number( Math.Floor( PremiumProbesAmmount ), 0 ) );

			UpdateScaAreaButton();
		}

	    private void UpdateScanCooldownCountdown()
	    {
		    // Null or empty scan costs hide the countdown slot.
		    bool canAutoScan = _prospectingSystem.ScanCosts != null && _prospectingSystem.ScanCosts.Count > 0;
			GameObject scanIcon = _layoutInstance.GetSlot(ScanCooldownCountdown.SlotId).gameObject;

		    if ( scanIcon.activeSelf != canAutoScan )
		    {
				scanIcon.SetActive(canAutoScan);
			}


		    if ( canAutoScan )
		    {
			    string timeTillNextScan = ( ( int ) GetTimeTillNextScan() ).ToTimeString();

			    // As<LabelWidget>() is null until the label has been spawned, so the first update
			    // spawns it with the text already set.
			    if ( ScanCooldownCountdown.As<LabelWidget>() == null )
			    {
					ScanCooldownCountdown.Parameters.Text = timeTillNextScan;

				    SpawnContentInLayout( ScanCooldownCountdown, ScanCooldownCountdown.Parameters );
			    }
			    else
			    {
				    ScanCooldownCountdown.As<LabelWidget>().SetText(timeTillNextScan);
			    }
		    }
		}
	    
		private void UpdateScaAreaButton()
	    {
		    string buttonLabel = _localizationSystem.Text( FreeTextId );
		    // The button is disabled while costs are unknown, a scan request is pending, or veins
		    // are regenerating; an empty cost list leaves it enabled with the FreeTextId label.
		    bool interactable = _prospectingSystem.ScanCosts != null && !_requestingScan && !_prospectingSystem.IsRegeneratingVeins();
		    ScanAreaButton.As<DefaultButtonWidget>().Interactable = interactable;
		    
		    if ( _prospectingSystem.ScanCosts != null && _prospectingSystem.ScanCosts.Count > 0 )
		    {
			    // Only the first cost entry is shown.
			    buttonLabel = _localizationSystem.Number( _prospectingSystem.ScanCosts[0].Value, 0 );
		    }
		    ScanAreaButton.As<DefaultButtonWidget>().SetInlineText( buttonLabel );
	    }

        /// <summary>
        /// Returns the stat's raw value; the callers use it as probes per hour and as a cooldown
        /// length in seconds.
        /// </summary>
        private float GetStatProductionRate( int statId )
        {
			var stat = _statsSystem.GetStatById( statId );
			return (float)stat.Value;
		}

	    private float GetTimeTillNextFreeProbe()
	    {
		    float totalFillupTime = 0f;
		    IValueStat basicProbes = _statsSystem.GetStatById( _prospectingSystem.BasicProbeCapacityStatId );

			float lastSystemUpdateToFillupStat;
            if ( basicProbes != null && _statsSystem.GetStatLastTimeUpdatedById( basicProbes.Id, out lastSystemUpdateToFillupStat ) )
            {
                // Seconds elapsed since the stat was last updated locally.
                totalFillupTime += Time.realtimeSinceStartup - lastSystemUpdateToFillupStat;
            }

            // Example: a rate of 4 gives 900 s per probe; an amount of 2.5 leaves 0.5 × 900 = 450
            // s; after 100 s elapsed, 350 s remain.
            float basicProbeTimeToFillup = 3600 / GetStatProductionRate( _prospectingSystem.BasicProbeProductionStatId );
            float fractionalPart = ( float ) ( BasicProbesAmmount - Math.Truncate( BasicProbesAmmount ) );
            float timeTillNextAddition = basicProbeTimeToFillup - fractionalPart * basicProbeTimeToFillup - totalFillupTime;
		    // A negative value means the local stats are behind, so one UpdatePlayerStatsCommand
		    // goes out until ServerStatsUpdatedEvent clears the flag.
		    if ( timeTillNextAddition < 0 && !_updatingStats )
		    {
			    _updatingStats = true;
			    Systems.Get<ISendCommand>().SendCommand( new UpdatePlayerStatsCommand() );
		    }
		    // Keeps the result between 0 and one probe's fill time.
		    timeTillNextAddition = Mathf.Clamp( timeTillNextAddition, 0, basicProbeTimeToFillup );
            return timeTillNextAddition;
        }

        private float GetTimeTillNextScan()
        {
            float scanProdutionRate = GetStatProductionRate( _prospectingSystem.FreeScanCooldownSecondsId );
            float timeTillNextAddition = _prospectingSystem.TimeUntilNextFreeScan;
		    // When the free scan is due, one ScanInfoQueryEvent goes out until
		    // ServerProspectingUpdateEvent clears the flag.
		    if ( timeTillNextAddition <= 0 && !_requestingCosts )
		    {
			    _requestingCosts = true;
			    EventsManager.SendEvent( new ScanInfoQueryEvent() );
		    }
            // The upper bound is the free-scan cooldown stat value.
            timeTillNextAddition = Mathf.Clamp( timeTillNextAddition, 0, scanProdutionRate );
            return timeTillNextAddition;
        }

        #endregion

        #region CALLBACKS

        private void OnProbeSelected( int statId )
        {
			_prospectingSystem.SetSelectedProbe( statId );

			// Refreshes right away instead of waiting for the next update tick.
			UpdateProbes();
        }

		private void ScanAreaButtonPressed()
		{
            double hardCost = _prospectingSystem.ScanCostHardCurrency;
		    CurrencySystem currencySystem = Systems.Get<CurrencySystem>();

            currencySystem.TryHardCurrencyActionWithCost( hardCost, () =>
            {
				// The flag is set before UpdateProbes so the scan button is disabled before the
				// event goes out; ServerScanableWorldmapObjectsUpdatedEvent clears it again.
				_requestingScan = true;
				UpdateProbes();
                EventsManager.SendEvent<DeepScanEvent>( null );

			}, HardCurrencyActionType.Scan );
		}
		#endregion
	}
}
