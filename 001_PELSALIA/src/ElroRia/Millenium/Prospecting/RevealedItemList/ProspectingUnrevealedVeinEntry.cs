/*
 * Fills one list row for a prospected vein that is not yet revealed. Awake fetches the
 * prospecting, world map and localization systems and the affixes. InitializeData then sets the
 * fixed labels, binds the locate button and spawns the hint and button widgets. OnDataChanged
 * rebuilds the shown values from the Model and pushes fresh parameters into the already spawned
 * hint widget. UpdateComponentsParameters derives a title from the richness, a coarse distance
 * band from the scan radius, and quality chance bars from the richness metadata. When no metadata
 * entry matches, it falls back to an unknown state.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Millenium;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Events;
using ElroRia.Millenium.WorldMap.Metadata;
using ElroRia.Millenium.WorldMap.Prospecting;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using UnityEngine.UI;

namespace ElroRia.Millenium.Prospecting.RevealedItemList
{
	public class ProspectingUnrevealedVeinEntry : ListEntry<ProspectingItemEntryModel>
	{
		/// <summary>
		/// Distance is scaled by this factor before flooring, so it sets how fine the range bands
		/// are.
		/// </summary>
		private const float DIST_RANGES = 3;
		/// <summary>
		/// Lowest bar fill, and the starting maximum, so tiny chances still show a sliver and the
		/// normalising division is never by zero.
		/// </summary>
		private const float MIN_FILL = 0.05f;

		[SerializeField] private TextMoonshots _title;
		[SerializeField] private TextMoonshots _rangeTitle;
		[SerializeField] private TextMoonshots _rangeText;
		[SerializeField] private TextMoonshots _qualityTitle;
		[SerializeField] private TextMoonshots _qualityFieldsUnknown;

		[SerializeField] private ImageMoonshots[] _qualityChancesBars;
		[SerializeField] private TextMoonshots[] _qualityChances;

		[SerializeField] private GameObject _qualityFields;
		[SerializeField, SlotConstrain(typeof(ProspectingHintWidget))] private ProspectingHintSlotContent _hintWidget;
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] private DefaultButtonSlotContent _locateButton;

		[SerializeField, NotNull] private LocalizationKey _unknownKey;

		[SerializeField, NotNull] private LocalizationKey _titleKey;
		[SerializeField, NotNull] private LocalizationKey _titleUnknownKey;

		[SerializeField, NotNull] private LocalizationKey _rangeKey;

		[SerializeField, NotNull] private LocalizationKey _qualityKey;
		[SerializeField, NotNull] private LocalizationKey _qualityFormat;

		[SerializeField, NotNull] private LocalizationKey _insufficientDataKey;

		[SerializeField, NotNull] private ProspectingMetadata _prospectingMetadata;

		private MillenniumLocalizationSystem _localizationSystem;
		private ProspectingSystem _prospectingSystem;
		private WorldMapSystem _worldMapSystem;

		private Affixes _affixes;

		protected override void Awake()
		{
			_prospectingSystem = Systems.Get<ProspectingSystem>();
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();

			_affixes = Systems.Get<IAffixesHolder>().Affixes;

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// Runs before spawning so the hint widget parameters are already filled when they are
			// handed to SpawnContentInLayout.
			UpdateComponentsParameters();

			_locateButton.Parameters.Action = OnGoToButtonPressed;

			_rangeTitle.TextLocalizationKey = _rangeKey.Key;
			_qualityTitle.TextLocalizationKey = _qualityKey.Key;
			_qualityFieldsUnknown.TextLocalizationKey = _insufficientDataKey.Key;

			return Promise.All(base.InitializeData(),
				SpawnContentInLayout(_hintWidget, _hintWidget.Parameters),
				SpawnContentInLayout(_locateButton, _locateButton.Parameters));
		}

		protected override IPromise OnDataChanged()
		{
			// Parameters are rebuilt first, so UpdateComponentsData pushes the new values to the
			// spawned hint widget.
			UpdateComponentsParameters();
			UpdateComponentsData();
			return base.OnDataChanged();
		}

		private void UpdateComponentsParameters()
		{
			UpdateHintParameters();

			_title.TextLocalizationKey = Model.Richness != null
				? _titleKey.Text(_localizationSystem.Text(_affixes.VeinQuality.Format(Model.Richness.Richness)))
				: _titleUnknownKey.Key;

			float scanRadius = _prospectingSystem.GetScanRadius();
			// This is scanRadius times √2. For radius 10 it gives about 14.14, and a distance of
			// 30 yields floor(30·3/14.14) = 6.
			float sqrRange = Mathf.Sqrt(scanRadius * scanRadius + scanRadius * scanRadius);
			int rangeMin = Mathf.FloorToInt(Model.DistanceToBase * DIST_RANGES / sqrRange);

			_rangeText.TextLocalizationKey = _affixes.Range.Format(rangeMin);

			// Null when no richness entry in the metadata has the model's RichnessWodId, which
			// selects the unknown branch below.
			VeinRichnessWod veinRichnessWod = Array.Find(_prospectingMetadata.VeinRichness, richness => richness.Id == Model.RichnessWodId);

			if (veinRichnessWod != null)
			{
				float[] probRange = _prospectingSystem.ProspectingHelper.GetQualityRange(veinRichnessWod.Richness);
				float max = MIN_FILL;

				// Both loops stop at the shorter of the probabilities and the text fields, so
				// extra values or extra fields are ignored.
				for (int i = 0; i < probRange.Length && i < _qualityChances.Length; i++)
				{
					max = Mathf.Max(max, probRange[i]);
					_qualityChances[i].text = _localizationSystem.FormattedNumber(probRange[i], _qualityFormat.Key);
				}

				for (int i = 0; i < probRange.Length && i < _qualityChances.Length; i++)
				{
					// Bars are scaled against the largest chance. With chances {0.2, 0.5, 0.01}
					// the fills are 0.4, 1.0 and 0.05, because 0.02 is raised to MIN_FILL.
					_qualityChancesBars[i].fillAmount = Mathf.Max(probRange[i] / max, MIN_FILL);
				}
			}
			else
			{
				// Without richness data every bar is drawn full and every label shows the unknown
				// text.
				for (int i = 0; i < _qualityChances.Length; i++)
				{
					_qualityChancesBars[i].fillAmount = 1.0f;
					_qualityChances[i].text = _unknownKey.Text();
				}
			}

			// Exactly one of the known-quality fields and the insufficient-data label is visible.
			_qualityFields.SetActive(veinRichnessWod != null);
			_qualityFieldsUnknown.gameObject.SetActive(veinRichnessWod == null);
		}


		private void UpdateComponentsData()
		{
			_hintWidget.As<ProspectingHintWidget>().UpdateData(_hintWidget.Parameters);
		}

		private void OnGoToButtonPressed()
		{
			if (Model.GoToButtonCallback != null)
			{
				Model.GoToButtonCallback();
			}

			EventsManager.SendEvent(new CloseProspectingManagerEvent());

			EventsManager.SendEvent(new ChangeWorldMapPositionEvent().Set(Model.WorldMapCoords));
		}

		private void UpdateHintParameters()
		{
			_hintWidget.Parameters.ItemType = Model.ObjectType;
			// A scanned level-and-quality id above zero takes precedence. Otherwise the colour
			// comes from the richness id.
			_hintWidget.Parameters.QualityColor = Model.ScannedLevelAndQualityWodId > 0
				? _prospectingSystem.GetVeinQualityColor(Model.ScannedLevelAndQualityWodId)
				: _prospectingSystem.GetVeinRichnessColor(Model.RichnessWodId);
			_hintWidget.Parameters.ObjectName = _worldMapSystem.FindWorldMapObjectWodById(Model.WodId).Name;
			// The hint is marked unknown when the unrevealed object data has a null or empty
			// Level.
			_hintWidget.Parameters.Unknown = string.IsNullOrEmpty(_prospectingSystem.GetUnrevealedObjectData(Model.WorldMapObject).Level);
		}
	}
}
