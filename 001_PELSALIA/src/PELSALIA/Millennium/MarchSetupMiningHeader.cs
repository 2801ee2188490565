/*
 * Extends the march setup header for mining marches by counting the units of the target march and
 * adding vein remaining-time labels. It also fills the mining rate, mining time and loot bar with
 * previews computed from the target vein and the summed mining rate. UpdateComponentsParameters
 * stores whether mining would outlast the vein, and UpdateComponentsData reads that flag after the
 * base class has styled the labels, so that it can switch the mining time row to the negative
 * styles.
 */
using System;
using Com.Elroria.Millennium.Protobuf.Marches;
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// 	The specific header for Mining March Setup
	/// </summary>
	public class MarchSetupMiningHeader : MarchSetupHeader
	{
		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent VeinTimeTitle;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent VeinTimeText;

		[SerializeField]
		protected TextStyleConfig NegativeTextStyle;

		[SerializeField]
		protected TextStyleConfig NegativeTitleStyle;

		[SerializeField]
		protected LocalizationKey MillenniumMinedKey;

		private WorldMapSystem _worldMapSystem;
		private MillenniumLocalizationSystem _localizationSystem;
		private bool _miningTimeLongerThanVeinRemainingTime;


		/// <summary>
		/// The systems are fetched before base.Awake runs.
		/// </summary>
		protected override void Awake()
		{
			_worldMapSystem = Systems.Get<WorldMapSystem>();
			MarchSystem = Systems.Get<MarchSystem>();
			_localizationSystem = Systems.Get<MillenniumLocalizationSystem>();

			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// Set before base.InitializeData so that UpdateUnits includes the target march's army.
			// The vein labels are spawned before the base slots.
			AddTargetMarchUnits = true;
			return Promise.Sequence(
					() => SpawnContentInLayout(VeinTimeTitle, VeinTimeTitle.Parameters),
					() => SpawnContentInLayout(VeinTimeText, VeinTimeText.Parameters),
					() => base.InitializeData()
			);
		}

		protected override void UpdateComponentsParameters()
		{
			WorldMapObject target = Model.MarchSetupModel.Target;
			// With no direct target, the object targeted by the target march is used. The base
			// UpdateUnits still reads the model's Target for the extraction coefficient.
			if (target == null)
			{
				March march = MarchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
				if (march != null)
				{
					target = _worldMapSystem.GetObjectById(march.TargetWorldMapObjectId);
				}
			}

			double extractionRateCoef = 0;
			double veinRemainingTime = _worldMapSystem.WorldMapHelper.GetVeinRemainingTime(target);

			// With no target the amount falls back to 1, so the ratios below divide by 1 rather
			// than 0.
			double veinCurrentResourceAmount = target != null ? target.RevealedVeinData.CurrentResourceAmount : 1;
			if (GetStatValue(MiningRate) > 0)
			{
				extractionRateCoef = GetStatValue(MiningRate);
			}

			// Example: with a rate of 2, 100 time units left in the vein and a load capacity of
			// 150, the preview is min(200, 150) = 150.
			double unobtainiumExtractedPreview = Math.Min(extractionRateCoef * veinRemainingTime, GetStatValue(UnobtainiumLoadCapacity));
			// Example: with a vein amount of 500, a capacity of 150 and a rate of 2, the preview
			// is 150 / 2 = 75. When the rate is not positive this value is never shown and the
			// flag below stays false.
			double miningTimePreview = Math.Min(veinCurrentResourceAmount, GetStatValue(UnobtainiumLoadCapacity)) / GetStatValue(MiningRate);
			_miningTimeLongerThanVeinRemainingTime = extractionRateCoef > 0 && miningTimePreview > veinRemainingTime;

			VeinTimeText.Parameters.LocalizedText = veinRemainingTime.ToTimeString();

			LootText.Parameters.LocalizedText = ProportionalKey.Text(MillenniumMinedKey.Text(), DepositAmountKey.Text());
			LootProgress.Parameters.Texts[0].LocalizedText = ProportionalKey.Text(unobtainiumExtractedPreview.ToQuantityString(),
				veinCurrentResourceAmount.ToQuantityString());
			// Value is the fraction of the vein that would be extracted. Value1 is the fraction
			// that the load capacity could hold.
			LootProgress.Parameters.Value = (float)(unobtainiumExtractedPreview / veinCurrentResourceAmount);
			LootProgress.Parameters.Value1 = (float)(GetStatValue(UnobtainiumLoadCapacity) / veinCurrentResourceAmount);

			if (extractionRateCoef > 0)
			{
				MiningRateText.Parameters.LocalizedText = _localizationSystem.FormattedNumber(extractionRateCoef, MiningRateFormatKey.Key);
				MiningTimeText.Parameters.LocalizedText = miningTimePreview.ToTimeString();
			}
			else
			{
				MiningRateText.Parameters.LocalizedText = UnknownKey.Text();
				MiningTimeText.Parameters.LocalizedText = UnknownKey.Text();
			}

			// The base runs last, so it refreshes the units, power and miner load texts. Because
			// this is a mining setup, the base leaves the loot texts set above unchanged.
			base.UpdateComponentsParameters();
		}

		protected override void UpdateComponentsData()
		{
			VeinTimeText.As<LabelWidget>().UpdateData(VeinTimeText.Parameters);

			base.UpdateComponentsData();

			// This restyling has to follow base.UpdateComponentsData, because the base UpdateTexts
			// resets the mining time styles to hero or default.
			if (_miningTimeLongerThanVeinRemainingTime)
			{
				MiningTimeTitle.Parameters.TextStyle = NegativeTitleStyle;
				MiningTimeText.Parameters.TextStyle = NegativeTextStyle;
				MiningTimeTitle.As<LabelWidget>().UpdateData(MiningTimeTitle.Parameters);
				MiningTimeText.As<LabelWidget>().UpdateData(MiningTimeText.Parameters);
			}
		}
	}
}
