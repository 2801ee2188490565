/*
 * Shows the totals of a march being set up: units against march capacity, power, mining rate,
 * mining time, miner load and loot. InitializeData fetches the unit and march systems and sums
 * every unit stat in UpdateUnits. UpdateComponentsParameters then writes texts into the slot
 * parameters, and afterwards the slots are spawned. OnInitialized pushes those parameters into the
 * spawned widgets. Each MarchSetupUpdatedEvent repeats the whole cycle in the same order.
 * UpdateUnits must run before UpdateComponentsParameters, which must run before
 * UpdateComponentsData, because each step reads the protected fields or parameters that the step
 * before it filled.
 */
using System.Collections.Generic;
using ElroRia.Millenium.Balancing.Metadata;
using ElroRia.Millenium.Localization;
using ElroRia.Millenium.Units.Metadata;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace PELSALIA.Millennium
{
	/// <summary>
	/// 	The base header for March Setup
	/// </summary>
	public class MarchSetupHeader : Widget<MarchSetupHeaderParameters>
	{
		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent UnitsTitle;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent PowerTitle;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent MiningRateTitle;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent MiningTimeTitle;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent MinerLoadTitle;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent UnitsText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent PowerText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent MiningRateText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent MiningTimeText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent MinerLoadText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField]
		protected LabelSlotContent LootText;

		[SlotConstrain(typeof(ImageWidget))]
		[SerializeField]
		protected ImageSlotContent LootIcon;

		[SlotConstrain(typeof(LootProgressBar))]
		[SerializeField]
		protected LootProgressBarSlotContent LootProgress;

		[SlotConstrain(typeof(SliderWithInputField))]
		[SerializeField]
		protected SliderSlotContent Slider;

		[SerializeField]
		protected WodIdAsset MightStat;

		[SerializeField]
		protected WodIdAsset UnitMinerClass;

		[SerializeField]
		protected LocalizationKey UnknownKey;

		[SerializeField]
		protected LocalizationKey ProportionalKey;

		[SerializeField]
		protected LocalizationKey LootCapacityKey;

		[SerializeField]
		protected LocalizationKey LoadCapacityKey;

		[SerializeField]
		protected LocalizationKey DepositAmountKey;

		[SerializeField]
		protected LocalizationKey MillenniumKey;

		[SerializeField]
		protected LocalizationKey MiningRateFormatKey;

		[SerializeField]
		protected TextStyleConfig DefaultTextStyle;

		[SerializeField]
		protected TextStyleConfig DefaultTitleStyle;

		[SerializeField]
		protected TextStyleConfig HeroTextStyle;

		[SerializeField]
		protected TextStyleConfig HeroTitleStyle;

		/// <summary>
		/// Running stat totals, recreated empty on every UpdateUnits call. Each holds a with-hero
		/// sum and a without-hero sum; GetStatValue chooses between them.
		/// </summary>
		protected Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData UnobtainiumLoadCapacity;
		protected Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData ResourceLoadCapacity;
		protected Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData MiningRate;
		protected double Power;
		protected long UnitCount;
		protected long MinerCount;
		/// <summary>
		/// When true, UpdateUnits also counts the army of the march with id TargetMarchId. It has
		/// to be set before InitializeData reaches UpdateUnits.
		/// </summary>
		protected bool AddTargetMarchUnits;
		private UnitsSystem _unitsSystem;
		protected MarchSystem MarchSystem;

		protected override IPromise InitializeData()
		{
			_unitsSystem = Systems.Get<UnitsSystem>();
			MarchSystem = Systems.Get<MarchSystem>();
			// Totals and texts are computed before spawning, so each slot is spawned with
			// parameters that are already filled in.
			UpdateUnits();
			UpdateComponentsParameters();

			// Each spawn is wrapped in a lambda, so SpawnContentInLayout runs only when
			// Promise.Sequence invokes it, not while the argument list is built.
			return Promise.Sequence(
				() => SpawnContentInLayout(UnitsTitle, UnitsTitle.Parameters),
				() => SpawnContentInLayout(PowerTitle, PowerTitle.Parameters),
				() => SpawnContentInLayout(MiningRateTitle, MiningRateTitle.Parameters),
				() => SpawnContentInLayout(MiningTimeTitle, MiningTimeTitle.Parameters),
				() => SpawnContentInLayout(MinerLoadTitle, MinerLoadTitle.Parameters),
				() => SpawnContentInLayout(UnitsText, UnitsText.Parameters),
				() => SpawnContentInLayout(PowerText, PowerText.Parameters),
				() => SpawnContentInLayout(MiningRateText, MiningRateText.Parameters),
				() => SpawnContentInLayout(MiningTimeText, MiningTimeText.Parameters),
				() => SpawnContentInLayout(MinerLoadText, MinerLoadText.Parameters),
				() => SpawnContentInLayout(LootText, LootText.Parameters),
				() => SpawnContentInLayout(LootIcon, LootIcon.Parameters),
				() => SpawnContentInLayout(LootProgress, LootProgress.Parameters),
				() => SpawnContentInLayout(Slider, Slider.Parameters));
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			// Runs after spawning, when As<...>() can reach the spawned widgets. Slider data is
			// pushed before the labels.
			UpdateSliderData();
			UpdateComponentsData();
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			this.Listeners().Add<MarchSetupUpdatedEvent>(OnMarchSetupUpdatedEvent);
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			// This clears every listener registered through this.Listeners(), not only the
			// MarchSetupUpdatedEvent handler added in AddListeners.
			this.Listeners().RemoveAll();
		}

		/// <summary>
		/// Looks up the per-unit stat by statId and adds it, multiplied by unitCount, to both
		/// fields of statData in place. An id with no stat data adds nothing. Example: per-unit
		/// ValueWithHero 12 and 5 units raise ValueWithHero by 60.
		/// </summary>
		protected void AddStatValue(Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData statData, int statId, long unitCount)
		{
			Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData stat = MarchSystem.MarchSetupHelper.GetDeploymentStatData(statId);
			if (stat != null)
			{
				statData.ValueWithHero += stat.ValueWithHero * unitCount;
				statData.ValueWithoutHero += stat.ValueWithoutHero * unitCount;
			}
		}

		protected double GetStatValue(Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData statData)
		{
			// Any non-zero HeroId counts as a hero being assigned.
			return Model.MarchSetupModel.HeroId != 0 ? statData.ValueWithHero : statData.ValueWithoutHero;
		}

		/// <summary>
		/// Starts every total from zero, so repeated calls recompute the totals rather than
		/// accumulate them. It sums the units in the model and, if AddTargetMarchUnits is set, the
		/// target march's army.
		/// </summary>
		protected void UpdateUnits()
		{
			Power = 0;
			UnobtainiumLoadCapacity = new Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData();
			ResourceLoadCapacity = new Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData();
			MiningRate = new Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData();
			MinerCount = UnitCount = 0;
			foreach (KeyValuePair<int, long> unit in Model.MarchSetupModel.Units)
			{
				AddUnits(unit.Key, unit.Value);
			}

			if (AddTargetMarchUnits)
			{
				Com.Elroria.Millennium.Protobuf.Marches.March targetMarch =
						MarchSystem.GetMarch(Model.MarchSetupModel.TargetMarchId);
				// If the march, its private data or its army is missing, the target march adds no
				// units.
				if (targetMarch != null && targetMarch.MarchData.PrivateData != null && targetMarch.MarchData.PrivateData.Army != null)
				{
					for (int i = 0; i < targetMarch.MarchData.PrivateData.Army.Units.Count; ++i)
					{
						Com.Elroria.Millennium.Protobuf.Commons.Quantity unit = targetMarch.MarchData.PrivateData.Army.Units[i];
						AddUnits(unit.WodId, unit.Amount);
					}
				}
			}

			// Mining rate is summed per unit first, then scaled by the synergy for the miner count
			// and the target's extraction coefficient. Dividing by MinerCount turns the synergy
			// into a per-miner factor. With zero miners the factor is zero,
			// so the rate total stays zero.
			double synergy = MarchSystem.MarchHelper.GetSynergyGathering(UnitMinerClass.Id, MinerCount);
			// Example with a summed rate of 300, synergy 6, coef 0.5 and 3 miners: the factor is 6
			// × 0.5 / 3 = 1, so the rate stays 300. The cast to long drops any fraction.
			double coef = Systems.Get<WorldMapSystem>().WorldMapHelper.GetUnobtainiumExtractionRateCoef(Model.MarchSetupModel.Target);
			double extractionRateWithSynergy = MinerCount != 0 ? synergy * coef / MinerCount : 0;
			MiningRate.ValueWithHero = (long)(MiningRate.ValueWithHero * extractionRateWithSynergy);
			MiningRate.ValueWithoutHero = (long)(MiningRate.ValueWithoutHero * extractionRateWithSynergy);
		}

		/// <summary>
		/// Adds one unit type to every running total. Load capacities count for all units, while
		/// miner count and mining rate count only for units whose TargetClassWodId equals
		/// UnitMinerClass.Id.
		/// </summary>
		protected void AddUnits(int wodId, long unitCount)
		{
			UnitCount += unitCount;
			UnitWod unitData = _unitsSystem.GetUnitWod(wodId);
			AddStatValue(UnobtainiumLoadCapacity, unitData.UbLoadCapacityWodId, unitCount);
			AddStatValue(ResourceLoadCapacity, unitData.ResourceLoadCapacityWodId, unitCount);

			if (unitData.TargetClassWodId == UnitMinerClass.Id)
			{
				MinerCount += unitCount;
				AddStatValue(MiningRate, unitData.UbExtractionRateWodId, unitCount);
			}

			// Power takes the Quantity of the ability whose Id matches MightStat.Id, scaled by the
			// count. Example: might 4 and 10 units add 40.
			double unitMight = unitData.Abilities.Find(ability => ability.Id == MightStat.Id).Quantity;
			Power += unitMight * unitCount;
		}

		protected virtual void UpdateComponentsParameters()
		{
			// Units text feeds two values to ProportionalKey: the counted units, then the march
			// capacity from the model.
			UnitsText.Parameters.LocalizedText = ProportionalKey.Text(((double)UnitCount).ToQuantityString(),
				((double)Model.MarchSetupModel.MarchCapacity).ToQuantityString());
			PowerText.Parameters.LocalizedText = Power.ToQuantityString();
			// Defaults that the mining subclass fills in with real values before it calls this
			// method.
			MiningRateText.Parameters.LocId = UnknownKey;
			MiningTimeText.Parameters.LocId = UnknownKey;
			MinerLoadText.Parameters.LocalizedText = GetStatValue(UnobtainiumLoadCapacity).ToQuantityString();
			// Loot texts are filled only for setups that are neither delivery nor mining. The
			// mining subclass writes its own loot texts before calling this method, and this
			// branch skips them for mining.
			if (Model.MarchSetupModel.MarchSetupType != MarchSetupType.Delivery
			    && Model.MarchSetupModel.MarchSetupType != MarchSetupType.Mining)
			{
				LootText.Parameters.LocalizedText = LootCapacityKey.Text();
				LootProgress.Parameters.Texts[0].LocalizedText = GetStatValue(ResourceLoadCapacity).ToQuantityString();
				LootProgress.Parameters.Value = 0;
			}
		}

		protected void UpdateTexts(LabelSlotContent title, LabelSlotContent text, Com.Elroria.Millennium.Protobuf.Marches.DeploymentStatData statData, bool visible)
		{
			// The hero styles apply only when a hero is assigned and the with-hero and
			// without-hero values differ beyond Approximately's tolerance. Otherwise the default
			// styles are used.
			bool isHeroImportant = Model.MarchSetupModel.HeroId != 0 && !((double)statData.ValueWithHero).Approximately(statData.ValueWithoutHero);

			text.Parameters.TextStyle = isHeroImportant ? HeroTextStyle : DefaultTextStyle;
			// Visibility and style are set on both the title and the text, so a pair always shows
			// or hides together.
			text.As<LabelWidget>().Visible = visible;
			text.As<LabelWidget>().UpdateData(text.Parameters);

			title.Parameters.TextStyle = isHeroImportant ? HeroTitleStyle : DefaultTitleStyle;
			title.As<LabelWidget>().Visible = visible;
			title.As<LabelWidget>().UpdateData(title.Parameters);
		}

		/// <summary>
		/// Which rows show depends on MarchSetupType. Power is hidden for mining and delivery, the
		/// slider shows only for delivery, mining rate and time show only for mining, and miner
		/// load shows only for delivery.
		/// </summary>
		protected virtual void UpdateComponentsData()
		{
			bool isMiningType = Model.MarchSetupModel.MarchSetupType == MarchSetupType.Mining;
			bool isDeliveryType = Model.MarchSetupModel.MarchSetupType == MarchSetupType.Delivery;

			UnitsText.As<LabelWidget>().UpdateData(UnitsText.Parameters);
			PowerText.As<LabelWidget>().UpdateData(PowerText.Parameters);
			PowerTitle.As<LabelWidget>().Visible = !isMiningType && !isDeliveryType;
			PowerText.As<LabelWidget>().Visible = !isMiningType && !isDeliveryType;
			Slider.As<SliderWithInputField>().Visible = isDeliveryType;

			UpdateTexts(MiningRateTitle, MiningRateText, MiningRate, isMiningType);
			// Mining time takes its hero styling from the MiningRate stat, because the time is
			// derived from that rate.
			UpdateTexts(MiningTimeTitle, MiningTimeText, MiningRate, isMiningType);
			UpdateTexts(MinerLoadTitle, MinerLoadText, UnobtainiumLoadCapacity, isDeliveryType);

			LootText.As<LabelWidget>().UpdateData(LootText.Parameters);
			LootIcon.As<ImageWidget>().UpdateData(LootIcon.Parameters);
			LootProgress.As<LootProgressBar>().UpdateData(LootProgress.Parameters);
		}

		protected void UpdateSliderData()
		{
			Slider.As<SliderWithInputField>().UpdateData(Slider.Parameters);
		}

		private void OnMarchSetupUpdatedEvent(MarchSetupUpdatedEvent eventData)
		{
			// Same order as initialization: totals, then texts, then the widgets.
			UpdateUnits();
			UpdateComponentsParameters();
			UpdateSliderData();
			UpdateComponentsData();
		}
	}


	/// <summary>
	/// 	The Header parameters for March Setup
	/// </summary>
	public class MarchSetupHeaderParameters : WidgetParameters
	{
		/// <summary>
		/// Read by every header method through Model. The header reads the model but never writes
		/// to it.
		/// </summary>
		public MarchSetupModel MarchSetupModel;
	}
}
