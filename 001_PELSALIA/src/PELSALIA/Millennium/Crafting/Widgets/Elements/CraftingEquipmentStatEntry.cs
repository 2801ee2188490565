/*
 * Shows one stat row of an equipment comparison. The row has the stat name, the current value, a
 * signed delta colored as better or worse, an icon for greater, smaller or equal, and styles for
 * bonus or removed stats. A NaN value means the value is absent. NaN current marks the stat as
 * removed. NaN compare hides the comparison icon and delta. Services are fetched in
 * InitializeData, and ApplyParameters does the rest.
 */
using PELSALIA.Millennium.Crafting.Widgets.Parameters;
using ElroRia.Millenium.Localization;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Shared;
using TMPro;
using UnityEngine;

namespace PELSALIA.Millennium.Crafting.Widgets.Elements
{
	public class CraftingEquipmentStatEntry : ListEntry<CraftingEquipmentStatEntryParameters>
	{
		/// <summary>
		/// The test uses the display form of the delta. A displayed delta of 0.0005 counts as
		/// equal, while 0.002 counts as different.
		/// </summary>
		const double COMPARE_EPSILON = 0.001;

		[SerializeField] StyledTextMeshProUgui StatName;
		[SerializeField] StyledTextMeshProUgui CurrentValue;
		[SerializeField] StyledTextMeshProUgui CompareValue;
		[SerializeField] ImageMoonshots ComparingIcon;
		[SerializeField] ImageMoonshots BonusIcon;
		[SerializeField] ColorReference _positiveColor;
		[SerializeField] ColorReference _negativeColor;
		[SerializeField] ColorReference _defaultColor;
		[SerializeField] ColorReference _equalIconColor;
		[SerializeField] string _spriteGreater;
		[SerializeField] string _spriteSmaller;
		[SerializeField] string _spriteEqual;
		[SerializeField] TextStyleConfig _defaultTextStyleConfig;
		[SerializeField] TextStyleConfig _bonusTextStyleConfig;
		[SerializeField] TextStyleConfig _removedTextStyleConfig;
		[SerializeField] TextStyleConfig _defaultStatTextStyleConfig;
		[SerializeField] TextStyleConfig _bonusStatTextStyleConfig;
		[SerializeField] TextStyleConfig _removedStatTextStyleConfig;
		[SerializeField] LocalizationKey _removedKey;
		[SerializeField] ScriptableString _section;

		MillenniumLocalizationSystem _locSystem;
		MillenniumStatsSystem        _statsSystem;
		StatFormattingHelper         _formattingHelper;
		/// <summary>
		/// All four services are set in InitializeData, and ApplyParameters uses them unchecked.
		/// </summary>
		IAffixesHolder _affixes;

		protected override IPromise InitializeData()
		{
			_locSystem        = Systems.Get<MillenniumLocalizationSystem>();
			_statsSystem      = Systems.Get<MillenniumStatsSystem>();
			_formattingHelper = _statsSystem.StatFormattingHelper;
			_affixes = Systems.Get<IAffixesHolder>();
			ApplyParameters(Model);

			return Promise.Resolved();
		}

		public override void ApplyParameters(CraftingEquipmentStatEntryParameters parameters)
		{
			Model = parameters;
			var statModifierWod = _statsSystem.GetStatModifier(Model.StatId);
			var initValue       = _formattingHelper.GetInitValue(statModifierWod);
			// An absent value is replaced by the stat's init value, so delta and comparison can
			// still be computed. Example: current NaN, compare 5, init 0 gives a delta from 0 to
			// 5, while the current text shows the removed label.
			var currentValue    = double.IsNaN(Model.CurrentValue) ? initValue : Model.CurrentValue;
			var compareValue    = double.IsNaN(Model.CompareValue) ? initValue : Model.CompareValue;
			var delta           = _formattingHelper.GetDelta(currentValue, compareValue, statModifierWod);
			var different       = System.Math.Abs(_formattingHelper.GetDisplayValue(delta, statModifierWod)) > COMPARE_EPSILON;

			var isRemoved  = double.IsNaN(Model.CurrentValue);
			var compRemoved = double.IsNaN(Model.CompareValue);
			// Cleared first, so that when no delta is written below, no text from an earlier call
			// remains.
			CompareValue.Text = string.Empty;
			var isBetter     = _formattingHelper.Compare(currentValue, compareValue, statModifierWod) == StatComparison.Better;

			// When no modifier is found, the name and current value texts are left as they were.
			if (statModifierWod != null)
			{
				StatName.Text = statModifierWod.Name;
				var formatter = _formattingHelper.GetStatFormatter(statModifierWod.Id);
				if(formatter != null)
				{
					// The formatter's name key is wrapped by the affix name format and then
					// localized. This replaces the raw modifier name.
					StatName.Text = _locSystem.Text(_affixes.Affixes.Name.Format(formatter.NameKey));
				}

				CurrentValue.Text = isRemoved ? _removedKey.Text() : _formattingHelper.Text(currentValue, statModifierWod, _section.Data);

				// The delta shows only when a compare value exists and its displayed size passes
				// the epsilon.
				if (!compRemoved && different)
				{
					CompareValue.Text = _formattingHelper.Text(delta, statModifierWod, _section.Data);
					CompareValue.Color = isBetter ? _positiveColor.Value : _negativeColor.Value;
				}
			}

			ComparingIcon.Visible = !compRemoved;
			if (!compRemoved)
			{
				// When the values differ, the icon takes the color just given to the delta text,
				// so the two match.
				ComparingIcon.color = different ? CompareValue.Color : _equalIconColor.Value;
				// Equal values pick the equal sprite. Otherwise a better result picks greater and
				// a worse result picks smaller.
				var spriteName = !different ? _spriteEqual : isBetter ? _spriteGreater : _spriteSmaller;
				AssetProvider.GetSpriteAndSet(spriteName, ComparingIcon);
			}

			BonusIcon.Visible = Model.IsBonusStat;
			var textStyleConfig = Model.IsBonusStat ? _bonusTextStyleConfig : _defaultTextStyleConfig;
			// The removed style wins over the bonus style, for both the name and the value.
			StatName.SetTextStyle(isRemoved ? _removedTextStyleConfig : textStyleConfig);

			var statTextStyleConfig = Model.IsBonusStat ? _bonusStatTextStyleConfig : _defaultStatTextStyleConfig;
			CurrentValue.SetTextStyle(isRemoved ? _removedStatTextStyleConfig : statTextStyleConfig);
		}
	}
}
