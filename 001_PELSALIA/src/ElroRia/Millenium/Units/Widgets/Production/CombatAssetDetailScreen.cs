/*
 * Shows the detail screen for one unit or trap the player can produce. It also lets the player
 * pick a quantity on a slider and shows the resource cost of that quantity. InitializeData works
 * out from Model.UnitId whether the asset is a unit or a trap, binds the matching system and its
 * data, and fills the slot parameters. It then spawns the slots together, with two groups kept in
 * a fixed order. OnInitialized sizes the slider from GetSliderCapacity, picks its starting value
 * and writes the coloured rich-text lines. Subclasses supply the capacity and the costs for a
 * quantity, and each slider change recomputes the costs. IsInitialized is true only from the end
 * of OnInitialized until Dispose or RemoveListeners.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using ElroRia.Millenium.GameResources.Widgets.Cost;
	using ElroRia.Millenium.UI.Widgets.Screens;
	using ElroRia.Moonshots.Shared;
	using ElroRia.Millenium.Tasks.Data;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using PELSALIA.Millennium;
	using PELSALIA.Millennium.Server;
	using ElroRia.Millenium.Units.Metadata;

	public abstract class CombatAssetDetailScreen : ScreenWidget<CombatAssetDetailScreenParameters> {
		[SerializeField][SlotConstrain(typeof(ScreenTitleBar))]
		protected SlotContent TitleBar;

		[SerializeField][SlotConstrain(typeof(ImageWidget))]
		protected ImageSlotContent UnitPicture;

		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent UnitText;

		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent UnitClassTitle;

		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent UnitSpecialityTitle;

		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent UnitStrongVsTitle;

		[SerializeField][SlotConstrain(typeof(LabelWidget))]
		protected LabelSlotContent UnitWeakVsTitle;

		[SerializeField][SlotConstrain(typeof(ResourceCostsDisplay))]
		protected SlotContent ResourceCostDisplay;

		[SerializeField][SlotConstrain(typeof(SliderWithInputField))]
		protected SliderSlotContent QuantitySlider;

		[SerializeField][SlotConstrain(typeof(DefaultButtonWidget))]
		protected DefaultButtonSlotContent StatisticsButton;

		[SerializeField][SlotConstrain(typeof(Widget))]
		protected SlotContent ActionsAreaSlotContent;

		[SerializeField][SlotConstrain(typeof(EmptyWidget))]
		protected SlotContent Decoration;

		[SerializeField][SlotConstrain(typeof(Widget))]
		protected SlotContent Header;

		[SerializeField]
		private string _textColorFormatting = "<color={0}>{1}: </color><color={2}>{3}</color>";

		[SerializeField]private AssetReference _statisticsScreen;
		[SerializeField]private ColorReference _defaultTextColor;
		[SerializeField]private ColorReference _positiveTextColor;
		[SerializeField]private ColorReference _negativeTextColor;

		[SerializeField]private LocalizationKey _classTitleLocKey;
		[SerializeField]private LocalizationKey _specialityTitleLocKey;
		[SerializeField]private LocalizationKey _strongVsTitleLocKey;
		[SerializeField]private LocalizationKey _weakVsTitleLocKey;

		/// <summary>
		/// When true, the slider starts at its minimum, which is 1 whenever capacity is positive.
		/// When false, it starts at its maximum, the full capacity.
		/// </summary>
		[SerializeField] private bool _shouldDefaultToMinValue;

		protected bool IsInitialized;

		protected CombatAssetDetailScreen() {
		}

		protected bool IsUnit { get; set; }

		protected TaskTypeEnum CurrentTaskType { get; private set; }

		protected CombatAssetSystem CombatAssetSystem { get; set; }

		protected CombatAssetWod CombatAssetWod { get; set; }

		/// <summary>
		/// A value of -1 means unset. Any larger value is used once by OnInitialized as the
		/// starting quantity and is then reset to -1. RemoveListeners also resets it.
		/// </summary>
		protected float OneTimeInitialQuantitySliderValue = -1f;
  
		protected SliderWithInputField QuantitySliderAsInput {
			get { return QuantitySlider.As<SliderWithInputField>(); }
		}

		protected long SelectedUnitsCount {
			// Convert.ToInt64 rounds the float to the nearest whole number, with halves going to
			// the even one, so 2.5 gives 2 and 3.5 gives 4. The (int) cast in
			// OnQuantitySliderValueChanged truncates instead.
			get { return Convert.ToInt64(QuantitySliderAsInput.CurrentValue); }
		}

		protected override IPromise InitializeData() {
			IsInitialized = false;
			// The id counts as a unit only if UnitsSystem knows it. Every other id is handled
			// through TrapsSystem.
			IsUnit = (Systems.Get<UnitsSystem>().GetUnitWod(Model.UnitId) != null);
			CombatAssetSystem = IsUnit ? Systems.Get<UnitsSystem>() : Systems.Get<TrapsSystem>();
			CurrentTaskType = IsUnit ? TaskTypeEnum.Unit : TaskTypeEnum.Trap;
			CombatAssetWod = CombatAssetSystem.GetCombatAssetWod(Model.UnitId);

			UnitClassTitle.Parameters.RichText = true;
			UnitWeakVsTitle.Parameters.RichText = true;
			UnitStrongVsTitle.Parameters.RichText = true;
			UnitSpecialityTitle.Parameters.RichText = true;
			
			UnitPicture.Parameters.SpriteId = CombatAssetSystem.GetIcon(Model.UnitId);
			UnitText.Parameters.Text = CombatAssetSystem.GetName(Model.UnitId);

			QuantitySlider.Parameters.ValueChangedAction = OnQuantitySliderValueChanged;
			StatisticsButton.Parameters.Action = OnOpenStatisticScreen;
			// Read before UpdateSliderParams has run, so it uses whatever min and max the
			// serialized parameters hold at this point. It only seeds the first cost display.
			int initialCapacity = (int) ( _shouldDefaultToMinValue ? QuantitySlider.Parameters.MinValue : QuantitySlider.Parameters.MaxValue);

			// All the groups below start together. Only the header pieces and the four descriptive
			// labels are spawned one after another. The speciality label is spawned only for
			// units, which matches OnInitialized filling it only for units.
			return Promise.All(
				SpawnContentInLayout(TitleBar),
				SpawnHeader(),
				Promise.Sequence(new Func<IPromise>[]{
						() => SpawnContentInLayout(UnitClassTitle, UnitClassTitle.Parameters),
						() => IsUnit ?
							SpawnContentInLayout(UnitSpecialityTitle, UnitSpecialityTitle.Parameters) : Promise.Resolved(),
						() => SpawnContentInLayout(UnitStrongVsTitle, UnitStrongVsTitle.Parameters),
						() => SpawnContentInLayout(UnitWeakVsTitle, UnitWeakVsTitle.Parameters),
					}
					),
				SpawnContentInLayout(ResourceCostDisplay,
				                     new ResourceCostsDisplayParameters().Set(GetCosts(initialCapacity))),
				SpawnContentInLayout(QuantitySlider, QuantitySlider.Parameters),
				SpawnContentInLayout(StatisticsButton, StatisticsButton.Parameters),
				base.InitializeData()
			);
		}
		
		/// <summary>
		/// Spawns the decoration, the picture, the name and then the header, in that order.
		/// Subclasses may override this to change the header.
		/// </summary>
		protected virtual IPromise SpawnHeader() {
			return Promise.Sequence(new List<Func<IPromise>> {
				() => SpawnContentInLayout(Decoration),
				() => SpawnContentInLayout(UnitPicture, UnitPicture.Parameters),
				() => SpawnContentInLayout(UnitText, UnitText.Parameters),
				() => SpawnContentInLayout(Header)
			});
		}

		public override void OnInitialized() {
			base.OnInitialized();
			TitleBar.As<ScreenTitleBar>().SetTitle(CombatAssetSystem.GetName(Model.UnitId));
			// Runs before the starting value is chosen so that MinValue and MaxValue reflect the
			// current capacity.
			UpdateSliderParams();

			if (OneTimeInitialQuantitySliderValue > -1f) {
				// Capped only from above: a one-time value of 50 with a capacity of 20 starts the
				// slider at 20.
				QuantitySliderAsInput.CurrentValue =
					Mathf.Min(OneTimeInitialQuantitySliderValue, QuantitySlider.Parameters.MaxValue);
				OneTimeInitialQuantitySliderValue = -1f;
			}
			else {
				QuantitySliderAsInput.CurrentValue = _shouldDefaultToMinValue ? QuantitySlider.Parameters.MinValue : QuantitySlider.Parameters.MaxValue;
			}

			UnitClassTitle.As<LabelWidget>().SetTextRaw(string.Format(_textColorFormatting,
			                                                          _defaultTextColor.Value.ToRgbHex(),
			                                                          _classTitleLocKey.Text(_classTitleLocKey),
			                                                          _defaultTextColor.Value.ToRgbHex(),
			                                                          CombatAssetSystem
				                                                          .GetClassNameById(CombatAssetWod
					                                                          .TargetClassWodId)));

			// The strong-against value uses the positive colour. The weak-against line below uses
			// the negative colour.
			UnitStrongVsTitle.As<LabelWidget>().SetTextRaw(string.Format(_textColorFormatting,
			                                                             _defaultTextColor.Value.ToRgbHex(),
			                                                             _strongVsTitleLocKey.Text(_classTitleLocKey),
			                                                             _positiveTextColor.Value.ToRgbHex(),
			                                                             CombatAssetSystem.GetCombatAssetStrongVsLocalizedName(CombatAssetWod)));

			UnitWeakVsTitle.As<LabelWidget>().SetTextRaw(string.Format(_textColorFormatting,
			                                                           _defaultTextColor.Value.ToRgbHex(),
			                                                           _weakVsTitleLocKey.Text(_classTitleLocKey),
			                                                           _negativeTextColor.Value.ToRgbHex(),
			                                                           CombatAssetSystem.GetCombatAssetWeakVsLocalizedName(CombatAssetWod)));
			// Only units have a speciality line, because InitializeData spawned that label only
			// when IsUnit is true.
			if (IsUnit) {
				UnitSpecialityTitle.As<LabelWidget>().SetTextRaw(string.Format(_textColorFormatting,
				                                                               _defaultTextColor.Value.ToRgbHex(),
				                                                               _specialityTitleLocKey
					                                                               .Text(_classTitleLocKey),
				                                                               _positiveTextColor.Value.ToRgbHex(),
				                                                               CombatAssetSystem.GetCombatAssetSpecialityLocalizedName(CombatAssetWod)));
			}

			IsInitialized = true;
		}

		public override void Dispose() {
			IsInitialized = false;
			base.Dispose();
		}

		/// <summary>
		/// Recomputes the slider range from the current capacity and pushes it to the widget. With
		/// a capacity of 0 the slider is disabled and its range is 0 to 0. With a capacity of 12
		/// the range is 1 to 12, and a current value of 30 is clamped to 12.
		/// </summary>
		protected void UpdateSliderParams() {
			long capacity = GetSliderCapacity();

			QuantitySliderAsInput.SetInteractable(capacity != 0);
			QuantitySlider.Parameters.MaxValue = capacity;
			QuantitySlider.Parameters.MinValue = capacity > 0 ? 1 : 0;
			QuantitySlider.Parameters.CurrentValue = Mathf.Clamp(QuantitySliderAsInput.CurrentValue,
			                                                     QuantitySlider.Parameters.MinValue,
			                                                     QuantitySlider.Parameters.MaxValue);
			QuantitySliderAsInput.UpdateData(QuantitySlider.Parameters);
		}

		/// <summary>
		/// The largest quantity the player may select. Zero disables the slider.
		/// </summary>
		protected abstract long GetSliderCapacity();
		
		/// <summary>
		/// Returns the costs for the given quantity as a map of int keys to long amounts, which
		/// ResourceCostsDisplay shows.
		/// </summary>
		protected abstract Dictionary<int, long> GetCosts(long amount);

		protected virtual void OnQuantitySliderValueChanged(float newValue) {
			// The (int) cast truncates, so a slider value of 3.9 is priced as 3.
			ResourceCostDisplay.As<ResourceCostsDisplay>()
			                   .SetCosts(GetCosts((int) newValue));
		}

		protected void OnOpenStatisticScreen() {
			// Opens the configured statistics screen and hands it this screen's own Model as
			// parameters.
			EventsManager.SendEvent(new OpenScreen().Set(_statisticsScreen.AssetName, Model));
		}

		protected override void RemoveListeners() {
			base.RemoveListeners();

			// Drops every listener registered through this.Listeners(). It also clears the
			// initialized flag and the one-time start value, so the next use begins from a clean
			// state.
			EventsManager.RemoveAll(this.Listeners());
			IsInitialized = false;
			OneTimeInitialQuantitySliderValue = -1f;
		}
	}
}
