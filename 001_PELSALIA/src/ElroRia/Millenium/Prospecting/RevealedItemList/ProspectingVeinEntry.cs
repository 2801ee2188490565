/*
 * Fills one list row for a revealed vein. It shows a title and a timed progress bar from the world
 * map info-box helper, a quality-coloured frame, the current resource amount and an alert about
 * marches heading to the vein. InitializeData fills these values and binds the locate, occupy and
 * alert buttons. The alert is refreshed in OnInitialized and on every data change. While listeners
 * are registered, UpdateProgressBar runs through UpdatesManager and reads _endTime and _totalTime,
 * which UpdateComponentsParameters sets. UpdateAlert rebuilds _incomingMarches, and the alert
 * button steps through it with _marchIndex.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.UI.Colors;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
	public class ProspectingVeinEntry : ListEntry<ProspectingItemEntryModel>
	{
		[SerializeField] protected Sprite OwnAlertIcon;
		[SerializeField] protected Sprite AllyAlertIcon;
		[SerializeField] protected Sprite EnemyAlertIcon;

		[SerializeField] protected LocalizationKey OwnAlertText;
		[SerializeField] protected LocalizationKey AllyAlertText;
		[SerializeField] protected LocalizationKey EnemyAlertText;

		[SerializeField] protected LocalizationKey MillenniumKey;
		[SerializeField] protected LocalizationKey ProgressKey;

		[SerializeField] protected LocalizationKey YouAndEnemyAlertText;
		[SerializeField] protected LocalizationKey YouAndAllyAlertText;

		[SerializeField] protected AttributionColors AttributionColors;
		[SerializeField] protected ColorReference AttributionMultipleColor;

		[SerializeField] protected TextMoonshots Title;
		[SerializeField] protected TextMoonshots MillenniumTitle;
		[SerializeField] protected TextMoonshots MillenniumText;
		[SerializeField] protected TextMoonshots ProgressTitle;
		[SerializeField] protected TextMoonshots ProgressText;
		[SerializeField] protected TextMoonshots AlertText;

		[SerializeField] protected ImageMoonshots QualityFrame;
		[SerializeField] protected ImageMoonshots ProgressBarImage;
		[SerializeField] protected ImageMoonshots AlertIcon;

		[SerializeField] protected GameObject AlertSlot;
		[SerializeField] protected GameObject AlertFrameSlot;
		[SerializeField] protected Button AlertButton;

		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent LocateButton;
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent OccupyButton;

		private WorldMapSystem _worldMapSystem;
		private WorldMapInfoBoxHelper _worldMapInfoBoxHelper;
		private ProspectingSystem _prospectingSystem;
		private MarchSystem _marchSystem;

		/// <summary>
		/// Replaced on each UpdateAlert with the marches targeting this vein, sorted by the march
		/// system's order.
		/// </summary>
		private List<March> _incomingMarches = new List<March>();
		/// <summary>
		/// Position of the last march selected through the alert button. Dispose resets it to zero.
		/// </summary>
		private int _marchIndex;

		/// <summary>
		/// Absolute timestamp at which the current progress ends.
		/// </summary>
		private double _endTime;
		/// <summary>
		/// Starts at double.Epsilon so the progress division is not by zero before any bar data
		/// arrives.
		/// </summary>
		private double _totalTime = double.Epsilon;

		protected override void Awake()
		{
			_marchSystem = Systems.Get<MarchSystem>();
			_prospectingSystem = Systems.Get<ProspectingSystem>();
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_worldMapInfoBoxHelper = _worldMapSystem.WorldMapInfoBoxHelper;

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			UpdateComponentsParameters();

			MillenniumTitle.TextLocalizationKey = MillenniumKey.Text();
			ProgressTitle.TextLocalizationKey = ProgressKey.Text();

			LocateButton.Parameters.Action = OnGoToButtonPressed;
			OccupyButton.Parameters.Action = OnOccupyButtonPressed;

			AlertButton.onClick.AddListener(OnAlertButtonPressed);

			return Promise.All(base.InitializeData(),
				SpawnContentInLayout(LocateButton, LocateButton.Parameters),
				SpawnContentInLayout(OccupyButton, OccupyButton.Parameters));
		}

		public override void OnInitialized()
		{
			// Alerts are computed once here after initialisation, then again on each data change.
			UpdateAlert();

			base.OnInitialized();
		}

		public override void Dispose()
		{
			// Reset so the next cycle through marches starts from the beginning.
			_marchIndex = 0;

			base.Dispose();
		}

		protected override void AddListeners()
		{
			// The progress bar is polled through UpdatesManager only between AddListeners and
			// RemoveListeners.
			UpdatesManager.AddUpdate(UpdateProgressBar);
			base.AddListeners();
		}

		protected override void RemoveListeners()
		{
			UpdatesManager.RemoveUpdate(UpdateProgressBar);
			base.RemoveListeners();
		}

		protected override IPromise OnDataChanged()
		{
			UpdateComponentsParameters();
			UpdateComponentsData();
			return base.OnDataChanged();
		}

		private void UpdateProgressBar()
		{
			double currentTime = _endTime - TimestampUtil.CurrentTime;
			// Fill is the elapsed fraction: with a total of 100 and 25 remaining it is 0.75.
			ProgressBarImage.fillAmount = (float)(1.0f - (currentTime / _totalTime));
			ProgressText.text = currentTime.ToTimeString();
		}

		private void UpdateComponentsParameters()
		{
			InfoBoxParameters param = GetInfoBoxParameters();

			Title.text = _worldMapInfoBoxHelper.GetTitle(param);

			TimeProgressBarData barData = _worldMapInfoBoxHelper.GetProgressBarData(param);

			// Without bar data the previous end and total times stay in place.
			if (barData != null)
			{
				// The remaining time is turned into an absolute end time, so each update only
				// subtracts the current time.
				_endTime = TimestampUtil.CurrentTime + barData.RemainingTime;
				_totalTime = barData.TotalTime;
			}

			int levelAndQualityWodId = Model.WorldMapObject.RevealedVeinData.LevelAndQualityWodId;
			QualityFrame.ColorReference = _prospectingSystem.GetVeinQualityColor(levelAndQualityWodId);

			MillenniumText.SetText(Model.WorldMapObject.RevealedVeinData.CurrentResourceAmount.ToQuantityString());
		}

		private void UpdateComponentsData()
		{
			UpdateAlert();
		}

		protected virtual void UpdateAlert()
		{
			// Only marches whose target object id equals this entry's Id count as incoming.
			_incomingMarches = _marchSystem.GetMarchesThatMatch(march => march.TargetWorldMapObjectId == Model.Id);
			AlertSlot.SetActive(_incomingMarches.Count > 0);

			if (_incomingMarches.Count > 0)
			{
				_incomingMarches.Sort((march1, march2) => _marchSystem.CompareMarchesForSorting(march1, march2));

				bool isAnyOwnMarch = false;
				bool isAnyAllyMarch = false;
				bool isAnyEnemyMarch = false;

				for (int i = 0; i < _incomingMarches.Count; i++)
				{
					March march = _incomingMarches[i];
					bool isOwnMarch = _marchSystem.IsOwnMarch(march);
					bool isAllyMarch = _marchSystem.MarchHelper.IsMarchAllied(march);

					isAnyOwnMarch |= isOwnMarch;
					// An own march never counts as ally. Any march not reported as allied counts
					// as enemy.
					isAnyAllyMarch |= isAllyMarch && !isOwnMarch;
					isAnyEnemyMarch |= !isAllyMarch;
				}

				// Enemy is the default. Own plus enemy and own plus ally use the combined text and
				// colour but keep the enemy icon. Own alone and ally alone switch to their own
				// icon, text and colour.
				Sprite icon = EnemyAlertIcon;
				LocalizationKey alertText = EnemyAlertText;
				Color alertColor = AttributionColors[Attribution.Enemy].Color;

				if (isAnyOwnMarch)
				{
					if (isAnyEnemyMarch)
					{
						alertText = YouAndEnemyAlertText;
						alertColor = AttributionMultipleColor.Value;
					}
					else if (isAnyAllyMarch)
					{
						alertText = YouAndAllyAlertText;
						alertColor = AttributionMultipleColor.Value;
					}
					else
					{
						icon = OwnAlertIcon;
						alertText = OwnAlertText;
						alertColor = AttributionColors[Attribution.Own].Color;
					}
				}
				else
				{
					if (isAnyAllyMarch)
					{
						alertText = AllyAlertText;
						icon = AllyAlertIcon;
						alertColor = AttributionColors[Attribution.Ally].Color;
					}
				}

				AlertIcon.sprite = icon;
				AlertText.SetText(alertText.Text());
				AlertFrameSlot.GetComponent<ImageMoonshots>().color = alertColor;
			}

			// The alert frame follows the same rule as AlertSlot: shown only when at least one
			// march targets the vein.
			AlertFrameSlot.SetActive(_incomingMarches.Count > 0);
		}

		private InfoBoxParameters GetInfoBoxParameters()
		{
			return new InfoBoxParameters().Set(Model.WorldMapObject, _worldMapSystem.GetObjectType(Model.WorldMapObject), Model.WorldMapCoords);
		}

		protected virtual void OnOccupyButtonPressed()
		{
			// Opens march setup with the Extract type for this world map object.
			_marchSystem.MarchSetupHelper.SetupMarch(MarchType.Extract, Model.WorldMapObject);
		}

		protected virtual void OnAlertButtonPressed()
		{
			// The index advances before selection and wraps at the end. With three marches,
			// presses starting from 0 select 1, 2, 0 and so on.
			_marchIndex++;

			if (_marchIndex >= _incomingMarches.Count)
			{
				_marchIndex = 0;
			}

			_marchSystem.MarchHelper.SelectMarch(_incomingMarches[_marchIndex].MarchData.Id);
		}

		private void OnGoToButtonPressed()
		{
			if (Model.GoToButtonCallback != null)
			{
				Model.GoToButtonCallback();
			}

			EventsManager.SendEvent(new CloseProspectingManagerEvent());

			EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(Model.WorldMapCoords));
			// Unlike the unrevealed entry, this one also sends a click event for the object after
			// moving the map.
			EventsManager.SendEvent(new WorldMapObjectClickedEvent().Set(Model.WorldMapObject, _worldMapSystem.GetObjectType(Model.WorldMapObject), Model.WorldMapCoords));
		}
	}
}
