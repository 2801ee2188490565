/*
 * Drives the prospecting panel: the deep scan button and its cost style, the basic and premium
 * probe toggles with owned/capacity counts, the free-probe and recalibration countdowns, and a
 * short row of treasure-found entries. InitializeData caches the systems and selects the basic
 * probe. OnInitialized wires buttons and slot lookups, then draws once. UpdatePanelData redraws
 * everything; it runs from the prospecting system's update hook, after a scan completes and after
 * a probe is picked. Treasure events create feedback widgets asynchronously, and these are queued
 * with the oldest trimmed first. When a free probe is due, fresh stats are requested from the
 * server with a growing delay between requests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PELSALIA.MoonshotsShared;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Network;
using ElroRia.Millenium.PlayerBase.Events;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Widgets;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf.Commons;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using TreasuresDialog = ElroRia.Millenium.WorldMap.Prospecting.Widgets.TreasuresDialog;


namespace PELSALIA.Millennium {

	/// <summary>
	/// This widget shows the prospecting controls and stats: the deep scan button, the probe selection,
	/// the probe and recalibration countdowns and the treasures found during prospecting.
	/// </summary>
	[RequireComponent(typeof(ElroRia.Moonshots.Shared.EventHandler))]
	public class ProspectingPanelWidget : Widget<WidgetParameters>
	{

		#region Deep Scan Button

		/// <summary>
		/// Once the recalibration countdown drops below this many seconds, its label starts the
		/// color tween.
		/// </summary>
		[SerializeField] private float _secondsBeforeRecalibrationToStartFlashing = 60;

		[Header("Deep scan button")]		
		[SerializeField, NotNull] private DefaultButtonSlotContentBehaviour _deepScanButtonSlot;
		[SerializeField, NotNull] private DefaultButtonParameters _freeStyleParameters;
		[SerializeField, NotNull] private DefaultButtonParameters _incentiveStyleParameters;
		[SerializeField, NotNull] private LocalizationKey _textWhenFreeLocalizationKey;

		/// <summary>
		/// Despite the name, this holds an absolute Time.time value before which no new probe stats
		/// request goes out. Zero lets a request go out immediately.
		/// </summary>
		private float _secondsUntilNextAllowedServerRequest;
		private LocalizationSystem _localizationSystem;
		private ProspectingSystem _prospectingSystem;
		private MillenniumNetworkSystem _networkSystem;
		/// <summary>
		/// Remembers the last cost status applied to the deep scan button, so the style is
		/// reapplied only when that status changes.
		/// </summary>
		private ProspectingPanelCostStatus _deepScanCostStatus;

		#endregion


		#region Probe Toggle Buttons

		[Header("Probe toggle buttons")]
		[SerializeField, NotNull] private ExpandingButtonSlotContentBehaviour _basicProbeButtonSlot;
		[SerializeField, NotNull] private ExpandingButtonParameters _basicProbeButtonSelectedParams;
		[SerializeField, NotNull] private LabelSlotContentBehaviour _basicProbeCountdownSlot;
		[SerializeField, NotNull] private ExpandingButtonSlotContentBehaviour _premiumProbeButtonSlot;
		[SerializeField, NotNull] private ExpandingButtonParameters _premiumProbeButtonSelectedParams;

		#endregion


		#region Get Probe Button

		[Header("Get probes button")]
		[SerializeField, NotNull] private DefaultButtonSlotContentBehaviour _getProbesButtonSlot;
		[SerializeField, NotNull] private AssetReference _consumableUseProbesScreen;
		#endregion

		#region Recalibration Countdown

		[Header("Recalibration countdown")]
		[SerializeField, NotNull] private LabelSlotContentBehaviour _recalibrationCountdownSlot;
		[SerializeField, NotNull] private LocalizationKey _recalibrationCountdownLocalizationKey;

		#endregion

		#region Free deep scan text

		[Header("Free deep scan text")]
		[SerializeField, NotNull] private LabelSlotContentBehaviour _freeDeepScanTextSlot;
		[SerializeField, NotNull] private LocalizationKey _freeDeepScanAvailableText;

		#endregion

		#region Treasure found

		[Header("Treasure found")]
		[SerializeField, NotNull] private AssetReference _treasuresListDialog;
		[SerializeField, NotNull] private AssetReference _treasureEntryWidgetReference;
		[SerializeField, NotNull] private DefaultButtonSlotContentBehaviour _moreTreasureButtonSlot;
		[SerializeField, NotNull] private string _treasureCollectedReferenceSlotName;
		[SerializeField, NotNull] private string _treasureCollectedListSlotName;
		[SerializeField, NotNull] private ExpandingButtonSlotContentBehaviour _treasureClickableAreaSlot;
		/// <summary>
		/// Each treasure entry counts against this limit, and the "more treasures" button, once
		/// shown, takes one of the places.
		/// </summary>
		[SerializeField, Tooltip("How many treasure entries we can fit, elements will be disposed in a queue fashion when exceeded")] private int _maxTreasureToFit = 3;
		GraphicColorTweener _recalibrationCountdownTweener;
		Transform _treasureCollectedReferenceTransform;
		Transform _treasureCollectedListTransform;

		/// <summary>
		/// Holds the live treasure feedback widgets, oldest first, so trimming always removes the
		/// oldest entries.
		/// </summary>
		private Queue<Widget> _treasureCollectedQueue = new Queue<Widget>(3);
		#endregion

		#region Enums

		/// <summary>
		/// NotInitialized matches neither real status, so the first UpdateScaAreaButton call always
		/// assigns the action and applies a style.
		/// </summary>
		private enum ProspectingPanelCostStatus {
			NotInitialized,
			IsFree,
			IsNotFree
		}
		#endregion

		#region Performance

		[Header("Performance"),SerializeField]
		[Tooltip("For each time we request stats but don't get an answer, multiply the current waiting time for the next request")]
		private float _serverRequestBlockIntervalMultiplier = 2f;

		[SerializeField]
		[Tooltip("Increase waiting time until maximum waiting time between requests")]
		private float _serverRequestBlockMaxIntervalSeconds = 60f;

		/// <summary>
		/// Step counter for the probe stats request delay. It is reset to 1 whenever no free probe
		/// is due.
		/// </summary>
		[SerializeField, ReadOnly]
		private int _currentServerRequestMultiplier = 1;

		#endregion

		#region Unity methods

		protected override IPromise InitializeData()
		{
			_localizationSystem = Systems.Get<LocalizationSystem>();
			_networkSystem = Systems.Get<MillenniumNetworkSystem>();
			_prospectingSystem = Systems.Get<ProspectingSystem>();
			// Each initialization starts with the basic probe selected, whatever was picked
			// before.
			_prospectingSystem.SetSelectedProbe(_prospectingSystem.BasicProbePossessedStatId);

			return Promise.Resolved();
		}

		public override void OnInitialized() {
			base.OnInitialized();

			_getProbesButtonSlot.SlotParameters.Action = OnGetProbesButtonPressed;
			_getProbesButtonSlot.As<DefaultButtonWidget>().ApplyParameters(_getProbesButtonSlot.SlotParameters);

			_deepScanCostStatus = ProspectingPanelCostStatus.NotInitialized;

			// The tweener is found through the slot id of the countdown label. If the slot has
			// none, every flashing step below is skipped.
			string slotId = _layoutPrefab.GetSlot(_recalibrationCountdownSlot.GetSlotContent()).Id;
			_recalibrationCountdownTweener = _layoutInstance.GetComponentInSlot<GraphicColorTweener>(slotId);
			if (_recalibrationCountdownTweener != null)
			{
				_recalibrationCountdownTweener.Graphic = _recalibrationCountdownSlot.As<LabelWidget>().GetTextComponent();
			}
			_treasureCollectedReferenceTransform = GetTransformFromSlot(_treasureCollectedReferenceSlotName);
			_treasureCollectedListTransform = GetTransformFromSlot(_treasureCollectedListSlotName);

			ExpandingButton widget = _treasureClickableAreaSlot.As<ExpandingButton>();
			widget.SetAction(OnMoreTreasureButtonPressed);
			// The treasure area stays disabled until the first treasure widget is queued, where
			// SetWidgetOnAvailableTreasureSlot enables it.
			widget.enabled = false;
			// Drawing once here keeps the panel from staying blank until the first update tick.
			UpdatePanelData();
		}

		public override void Dispose() {
			// Restores the label color before stopping, so a reused label does not keep a
			// mid-tween color. Queued treasure widgets are disposed before base.Dispose.
			if (_recalibrationCountdownTweener != null) {
				_recalibrationCountdownTweener.Graphic.color = _recalibrationCountdownTweener.InitialState.Color.Value;
				if (_recalibrationCountdownTweener.IsPlaying) {
					_recalibrationCountdownTweener.Graphic.color=_recalibrationCountdownTweener.InitialState.Color.Value;
					_recalibrationCountdownTweener.Stop();
				}
			}
			
			_recalibrationCountdownTweener = null;
			while (_treasureCollectedQueue.Count > 0) {
				Widget treasureWidget = _treasureCollectedQueue.Dequeue();
				treasureWidget.Dispose();
			}
			
			base.Dispose();
		}
		protected override void AddListeners()
		{
			base.AddListeners();
			
			this.Listeners().Add<ShowTreasureFeedbackEvent>(OnShowTreasureFeedbackEvent);
			// Removing before adding keeps UpdatePanelData registered only once, even if
			// AddListeners runs again.
			_prospectingSystem.RemoveFromUpdate(UpdatePanelData);
			_prospectingSystem.AddToUpdate(UpdatePanelData);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			
			// RemoveAll drops every listener added through this.Listeners(), not only the treasure
			// event.
			this.Listeners().RemoveAll();
			_prospectingSystem.RemoveFromUpdate(UpdatePanelData);
		}

		#endregion

		#region Button Callbacks

		private void OnDeepScanButtonPressed()
		{
			// UpdatePanelData is passed as the callback so the panel redraws after the scan
			// request.
			_prospectingSystem.ScanAreaAction(UpdatePanelData);
		}
		private void OnGetProbesButtonPressed()
		{
			EventsManager.SendEvent(new OpenScreen().Set(_consumableUseProbesScreen.AssetName));
		}
		private void OnMoreTreasureButtonPressed()
		{
			// Nothing opens when no treasures have been found. Otherwise each reward quantity of
			// each found treasure becomes its own dialog entry, with its amount cast to int and
			// localized without decimals.
			if (_prospectingSystem.ProspectingScanGridObjectManager.FoundTreasures.Count>0) {
				List<WorldMapObject> treasures = _prospectingSystem.ProspectingScanGridObjectManager.FoundTreasures;
				List<object> parameters = new List<object>();
				for (int i = 0; i < treasures.Count; i++) {
					for (int j = 0; j < treasures[i].RevealedTreasureData.TreasureRewards.Count; j++) {
						Quantity q = treasures[i].RevealedTreasureData.TreasureRewards[j];
						parameters.Add(new OneTimeRewardEntryParameters() { WodId = q.WodId, Amount=(int)q.Amount ,AmountLocalizedText= Systems.Get<LocalizationSystem>().Number((int)q.Amount,0)});	
					}
				}
				
				EventsManager.SendEvent(new OpenDialog().Set(_treasuresListDialog.AssetName, new TreasuresDialog.TreasuresDialogParameters(parameters)));
			}
		}
		#endregion

		#region Updates
		private void UpdatePanelData()
		{
			// Every part of the panel is refreshed on each call; none of these steps depend on one
			// another.
			UpdateScaAreaButton();
			UpdateProbeToggleButtons();
			UpdateProbeCountdownText();
			UpdateRecalibrationCountdown();
			UpdateFreeScanCountdownText();
		}

		void UpdateFreeScanCountdownText() {
			// The flag is true when a free scan is not available. In that case the label shows the
			// time until the next scan, rounded up to whole seconds; otherwise it shows the
			// localized "available" text.
			bool isFreeScan = !_prospectingSystem.IsFreeScanAvailable;
			if (isFreeScan) {
				int secondsTillNextScan = Mathf.CeilToInt(_prospectingSystem.GetSecondsTillNextScan());
				String timeString = secondsTillNextScan.ToTimeString();
				
				_freeDeepScanTextSlot.As<LabelWidget>().SetText(timeString);
			}
			else {
				_freeDeepScanTextSlot.As<LabelWidget>().SetText(_freeDeepScanAvailableText);
			}
		}
		private void UpdateScaAreaButton()
		{
			DefaultButtonWidget widget = _deepScanButtonSlot.As<DefaultButtonWidget>();
			
			// The default label is the uppercased free text. When the first scan cost exists, its
			// value replaces the label; for example, a cost of 50 shows "50".
			string buttonText = _localizationSystem.Text(_textWhenFreeLocalizationKey).ToUpper(CultureInfo.CurrentCulture);
			bool canScan = _prospectingSystem.CanScan;
			ValueStat scanCost=_prospectingSystem.ScanCosts !=null && _prospectingSystem.ScanCosts.Count >0 ? _prospectingSystem.ScanCosts[0] : null;
			if (scanCost != null) {
				buttonText = _localizationSystem.Number(scanCost.Value,0);
			}
			
			// The style depends only on whether the first cost entry exists, not on its value.
			ProspectingPanelCostStatus costStatus= scanCost != null ? ProspectingPanelCostStatus.IsNotFree : ProspectingPanelCostStatus.IsFree;
			if (_deepScanCostStatus!= costStatus) {
				// The press action is assigned only on the transition out of NotInitialized, which
				// happens on the first call.
				if (_deepScanCostStatus== ProspectingPanelCostStatus.NotInitialized) {
					_deepScanButtonSlot.SlotParameters.Action = OnDeepScanButtonPressed;
				}
				_deepScanCostStatus = costStatus;
				//change the button style depending on the cost
				widget.ApplyParameters(costStatus == ProspectingPanelCostStatus.IsFree ? _freeStyleParameters: _incentiveStyleParameters);
			} 
			
			// Interactability and text are refreshed on every update, even when the style is left
			// unchanged.
			widget.Interactable = canScan;
			widget.SetInlineText(buttonText);
		}

		private void UpdateProbeToggleButtons()
		{
			// When the selected probe is premium, the premium button uses its selected parameters
			// and the basic button its slot defaults; the reverse applies otherwise.
			var isPremiumProbePossessedByUser = _prospectingSystem.IsSelectedProbePremium();
			ExpandingButton premiumButton = _premiumProbeButtonSlot.As<ExpandingButton>();
			ExpandingButtonParameters premiumProbeButtonParameters = isPremiumProbePossessedByUser ? _premiumProbeButtonSelectedParams:_premiumProbeButtonSlot.SlotParameters;
			// The count text is written into whichever parameter object was chosen. For example, 3
			// owned out of 5 capacity shows "3/5".
			premiumProbeButtonParameters.Text= String.Format("{0}/{1}", _localizationSystem.Number(_prospectingSystem.PremiumProbesAmmount,0), _localizationSystem.Number(_prospectingSystem.PremiumProbesCapacity,0));
			premiumButton.ApplyParameters(premiumProbeButtonParameters);
			// Both button actions are set again on every update along with the parameters.
			premiumButton.SetAction(OnPremiumProbeSelected);
			ExpandingButton basicButton = _basicProbeButtonSlot.As<ExpandingButton>();
			ExpandingButtonParameters basicProbeButtonParameters = !isPremiumProbePossessedByUser ? _basicProbeButtonSelectedParams: _basicProbeButtonSlot.SlotParameters;
			basicProbeButtonParameters.Text = String.Format("{0}/{1}", _localizationSystem.Number(_prospectingSystem.BasicProbesAmmount,0), _localizationSystem.Number(_prospectingSystem.BasicProbesCapacity,0));
			basicButton.ApplyParameters(basicProbeButtonParameters);
			basicButton.SetAction(OnBasicProbeSelected);
		}

		private void OnPremiumProbeSelected() {
			OnProbeSelected(_prospectingSystem.PremiumProbePossessedStatId);
		}

		private void OnBasicProbeSelected() {
			OnProbeSelected(_prospectingSystem.BasicProbePossessedStatId);
		}

		private void OnProbeSelected(int probeStatWodId) {
			_prospectingSystem.SetSelectedProbe(probeStatWodId);
			UpdatePanelData();
		}

		private void UpdateProbeCountdownText()
		{
			bool firstTimeExperienceEnabled = _networkSystem.FirstTimeExperienceEnabled;
			// The countdown is hidden during the first-time experience or while basic probes are
			// not being produced. In those cases the label is set to an empty string.
			bool shownCountdown = _prospectingSystem.IsProducingBasicProbes && !firstTimeExperienceEnabled;
			int secondsUntilNextFreeProbe = Mathf.CeilToInt(_prospectingSystem.GetSecondsTillNextFreeProbe());
			string timeString = String.Empty;
			if (shownCountdown)
			{
				TimeSpan t = TimeSpan.FromSeconds( secondsUntilNextFreeProbe );
			
				// Only the minutes and seconds components are shown. For example, 125 s becomes
				// "02:05".
				timeString = string.Format("{0:D2}:{1:D2}", t.Minutes, t.Seconds);
			}

			_basicProbeCountdownSlot.As<LabelWidget>().SetTextRaw(timeString);
			// Once the countdown reaches zero, a stats refresh is requested, subject to the delay.
			// Any other state resets the delay.
			if (shownCountdown && secondsUntilNextFreeProbe <= 0)
			{
				ScheduleProbeStatsRequest();
			}
			else
			{
				RemoveProbeStatsRequest();
			}
		}
		private void RemoveProbeStatsRequest()
		{
			_currentServerRequestMultiplier = 1;
			_secondsUntilNextAllowedServerRequest = 0;
		}

		private void ScheduleProbeStatsRequest()
		{
			float currentTime = Time.time;
			if (currentTime > _secondsUntilNextAllowedServerRequest)
			{
				// The multiplier is read and then incremented, so with the defaults the waits run
				// 2, 4, 6 … seconds, capped at 60.
				float waitingTime = Mathf.Min(_currentServerRequestMultiplier++ * _serverRequestBlockIntervalMultiplier, _serverRequestBlockMaxIntervalSeconds);
				_secondsUntilNextAllowedServerRequest = currentTime + waitingTime;
				// The refresh is requested by sending a PlayerBaseQueryEvent with no payload.
				EventsManager.SendEvent<PlayerBaseQueryEvent>(null);
			}
		}

		private void UpdateRecalibrationCountdown()
		{
			LabelWidget countDownLabel = _recalibrationCountdownSlot.As<LabelWidget>();
			if (countDownLabel != null)
			{
				// A negative renewal time is clamped to 0, so the label never shows negative time.
				double timeUntilNewScan = Math.Max(0, _prospectingSystem.SecondsUntilNextRenewal);
				countDownLabel.SetText(_recalibrationCountdownLocalizationKey, timeUntilNewScan.ToTimeString());
				if (_recalibrationCountdownTweener !=null) {
					// Below the threshold the tween is started only if it is not already playing,
					// so it does not restart every tick. Above the threshold a running tween is
					// stopped and the label color restored.
					if (timeUntilNewScan < _secondsBeforeRecalibrationToStartFlashing) {
						if (!_recalibrationCountdownTweener.IsPlaying) {
							_recalibrationCountdownTweener.Play();
						}
					}
					else if ( _recalibrationCountdownTweener.IsPlaying ) {
						_recalibrationCountdownTweener.Graphic.color = _recalibrationCountdownTweener.InitialState.Color.Value;
						_recalibrationCountdownTweener.Stop();
					}
				}
			}
		}

		#endregion
		
		private void OnShowTreasureFeedbackEvent(ShowTreasureFeedbackEvent eventData) {
			// The event's world position is projected through the main camera to get the entry's
			// start point. The widget is created under the reference transform and moves toward
			// the list transform.
			Vector3 screenPos = Camera.main.WorldToScreenPoint(eventData.WorldPosition);
			Transform destinationTransform = _treasureCollectedListTransform;
			
			var p = AssetProvider.GetWidget(_treasureEntryWidgetReference.AssetName, new TreasureFeedbackWidgetModel() {TargetTransform = destinationTransform, ConsumableWodId = eventData.RewardWodId, StartPos = screenPos, TargetPosition = _treasureCollectedReferenceTransform.position}, _treasureCollectedReferenceTransform);
			p.Then(SetWidgetOnAvailableTreasureSlot);
		}

		private void SetWidgetOnAvailableTreasureSlot(Widget treastureWidget) {
			// With the default limit of 3, the first three treasures fill three places. The fourth
			// makes the button visible, which leaves two places.
			bool isTreasureButtonInUse = _moreTreasureButtonSlot.GetSlotContent().contentInstance.Visible;
			
			int count = _treasureCollectedQueue.Count;
			
			if (count == 0) {
				// The first queued widget enables the clickable treasure area that OnInitialized
				// disabled.
				Widget content = _treasureClickableAreaSlot.GetSlotContent().contentInstance;
				content.enabled = true;
			}
			
			if (!isTreasureButtonInUse) {
				if (count >= _maxTreasureToFit) {
					_moreTreasureButtonSlot.GetSlotContent().contentInstance.Visible = true;
					isTreasureButtonInUse = true;
				}
			}

			int treasureSlotCount = _maxTreasureToFit - (isTreasureButtonInUse ? 1 : 0);
			// The loop removes count - slots + 1 of the oldest entries. For example, with count 3
			// and 2 places it removes 2 and leaves 1, and after the new entry the queue holds 2.
			for (int j = treasureSlotCount; j <= count; count--) {
				_treasureCollectedQueue.Dequeue().Dispose();
			}
			_treasureCollectedQueue.Enqueue(treastureWidget);
			
			// The listeners are told that a treasure entry has been placed.
			EventsManager.SendEvent<TreasureFeedbackShowedEvent>(null);
			
		}

		private Transform GetTransformFromSlot(string slotName) {
			// The slot is looked up by name in the layout instance, and its transform is returned.
			return _layoutInstance.GetSlot(slotName).transform;
		}
	}
}
