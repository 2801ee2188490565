/*
 * Shows one boost row, either the base peace shield or a group of timed buffs that share a target
 * stat. The row displays a name, two info lines, an icon and a progress bar. During initialization
 * the row caches its systems, wires its button and spawns its slots. After that, HandleEntryType
 * fills the labels and icon and starts a recurring update that redraws the progress bar. Clicking
 * the row opens the use screen with this row's consumable and target ids. Dispose stops the
 * recurring update.
 */
using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Consumables.Metadata;
using ElroRia.Millenium.BoostOverviewScreen.ConsumableUseBoost;
using PELSALIA.Millennium;
using ElroRia.Millennium.Buffs;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Millenium.Consumables.Metadata;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ElroRia.Millenium.BoostOverviewScreen.BoostOverview
{
	public class BoostScreenEntry : ListEntry<BoostScreenEntryParameters>
	{
		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent BoostName;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent BoostInfo1;

		[SerializeField]
		[SlotConstrain(typeof(LabelWidget))]
		private LabelSlotContent BoostInfo2;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		private ImageSlotContent BoostIcon;

		[SerializeField]
		[SlotConstrain(typeof(ImageWidget))]
		private ImageSlotContent Background;

		[SerializeField]
		[SlotConstrain(typeof(ProgressBar))]
		private SlotContent ProgressBar;
		
		[SerializeField]
		[SlotConstrain(typeof(ExpandingButton))]
		private ExpandingButtonSlotContent Button;
		
		[SerializeField]
		private ColorReference SliderBackgroundColor;
		[SerializeField]
		private ColorReference DisabledSliderBackgroundColor;
		
		[SerializeField]
		private AssetReference _UseScreen;
		
		private BoostProgressBar.BoostProgressBar BoostProgressBar => ProgressBar.As<BoostProgressBar.BoostProgressBar>();

		private UpdateHandler _updateHandler;

		private ConsumablesSystem _consumablesSystem;
		private MillenniumStatsSystem _statsSystem;

		private MillenniumBuffsSystem _buffSystem;

		private LocalizationSystem _localizationSystem;

        protected override void Awake()
        {
	        base.Awake();
	        // The handler is created here, before InitializeData, so it exists when
	        // HandleEntryType later swaps in the function that fits the entry type, and when
	        // Dispose stops it.
	        _updateHandler = this.CreateUpdateHandler(UpdatePeaceShield, 1);
        }

        protected override IPromise InitializeData()
		{
			// The systems are cached before the slots are spawned, because HandleEntryType and
			// both update functions read them after the spawn promise resolves.
			_consumablesSystem = Systems.Get<ConsumablesSystem>();
			_statsSystem = Systems.Get<MillenniumStatsSystem>();
			_buffSystem = Systems.Get<MillenniumBuffsSystem>();
			_localizationSystem = Systems.Get<LocalizationSystem>();

			// The action is assigned before the button is spawned from these parameters.
			Button.Parameters.Action = OnEntryClicked;

            // HandleEntryType runs only after every slot has spawned, because it reaches the
            // label, image and progress bar widgets through As<>.
            return Promise.All
            (
	            SpawnContentInLayout(BoostName, BoostName.Parameters),
	            SpawnContentInLayout(BoostInfo1, BoostInfo1.Parameters),
	            SpawnContentInLayout(BoostInfo2, BoostInfo2.Parameters),
	            SpawnContentInLayout(BoostIcon, BoostIcon.Parameters),
		        SpawnContentInLayout(Background, Background.Parameters),
	            SpawnContentInLayout(ProgressBar),
	            SpawnContentInLayout(Button, Button.Parameters),
	            base.InitializeData()
	        ).Then(HandleEntryType);
        }

        /// <summary>
        /// A peace shield row uses only the first id in TargetContentWodIds. A timed-buff row with
        /// an empty id list gets no labels, no icon and no updates.
        /// </summary>
        protected void HandleEntryType()
        {
	        if (Model.EntryType == ConsumableType.BasePeaceShields)
	        {
		        SetupPeaceShieldEntry(Model.TargetContentWodIds[0]);
		        _updateHandler.SetUpdateFunc(UpdatePeaceShield);
		        _updateHandler.StartUpdate();
	        }
	        else
	        {
		        if (Model.TargetContentWodIds.Count > 0)
		        {
			        SetupTimedBuffEntry(Model.TargetContentWodIds);
			        _updateHandler.SetUpdateFunc(UpdateTimedBuff);
			        _updateHandler.StartUpdate();
		        }
	        }
        }

        /// <summary>
        /// The active buff is looked up again on every tick, so a buff in the group that becomes
        /// active or expires is picked up without rebuilding the row.
        /// </summary>
        private void UpdateTimedBuff()
        {
	        SetupTimedBuffProgressBar(Model.TargetContentWodIds);
        }

        private void UpdatePeaceShield()
        {
	        SetupPeaceShieldProgressBar(Model.TargetContentWodIds[0]);
        }
        
        public void SetupTimedBuffEntry(List<int> timedBuffIds)
        {
	        // Only the first buff is used to find the stat. BoostScreenEntryList groups every id
	        // in this list under that buff's primary target stat, so the first one stands for all
	        // of them.
	        int statId = _consumablesSystem.GetHandler<ConsumableTimeBuffHandler>().GetTimedBuffById(timedBuffIds[0]).PrimaryEffect.TargetStatWodId;
	        SetupLabelsAndIcon(_statsSystem.GetStatModifier(statId).Name);
	        SetupTimedBuffProgressBar(timedBuffIds);
        }

        protected void SetupTimedBuffProgressBar(List<int> timedBuffIds)
        {
	        // Every id is checked in turn. If more than one buff is active, the one latest in the
	        // list is shown.
	        bool buffFound = false;
	        int activeBuffId = 0;
	        for (int i = 0; i < timedBuffIds.Count; i++)
	        {
		        if (_buffSystem.IsBuffActive(timedBuffIds[i]))
		        {
			        buffFound = true;
			        activeBuffId = timedBuffIds[i];
		        }
	        }

	        if (buffFound)
	        {
		        IActiveBuff activeBuff = _buffSystem.GetActiveBuffById(activeBuffId);
		        TimedBuffWod timedBuff = _consumablesSystem.GetHandler<ConsumableTimeBuffHandler>().GetTimedBuffById(activeBuffId);
		        // SecondsRemaining is cast to float so the division is not integer division. For
		        // example, 1800 seconds left of a 3600-second buff gives 0.5.
		        float process = (float) activeBuff.SecondsRemaining / timedBuff.SecondaryEffect.DurationSeconds;
		        BoostProgressBar.SetBoostProgressBarState(BoostEntryState.ACTIVE, activeBuff.SecondsRemaining, process);
	        }
	        else
	        {
		        // When no buff in the group is active, the bar shows the inactive state with zero
		        // seconds and zero progress.
		        BoostProgressBar.SetBoostProgressBarState(BoostEntryState.INACTIVE, 0, 0.0f);
	        }
        }

        /// <summary>
        /// The same name is placed into the three affix formats and each result is then localized.
        /// The icon comes from the first related consumable's CoreIcon and is loaded
        /// asynchronously, so it can appear after the labels.
        /// </summary>
        protected void SetupLabelsAndIcon(string localizationName)
        {
	        Affixes strings = Systems.Get<IAffixesHolder>().Affixes;
	        
	        BoostName.As<LabelWidget>().SetText(_localizationSystem.Text(strings.BoostName.Format(localizationName)));
	        BoostInfo1.As<LabelWidget>().SetText(_localizationSystem.Text(strings.BoostInfo1.Format(localizationName)));
	        BoostInfo2.As<LabelWidget>().SetText(_localizationSystem.Text(strings.BoostInfo2.Format(localizationName)));
	        
	        string spritePath = _consumablesSystem.GetConsumableByWod(Model.RelatedConsumableIds[0]).CoreIcon;
	        AssetProvider.GetSprite(spritePath)
		        .Then(sprite => BoostIcon.As<ImageWidget>().SetSprite(sprite));
        }
        
        protected void SetupPeaceShieldEntry(int basePeaceShieldId)
        {
	        BasePeaceShieldWod basePeaceShield = _consumablesSystem.GetHandler<ConsumablePeaceShieldHandler>().GetPeaceShieldWodById(basePeaceShieldId);  
	        SetupLabelsAndIcon(basePeaceShield.Name);
	        SetupPeaceShieldProgressBar(basePeaceShieldId);
        }

        protected void SetupPeaceShieldProgressBar(int basePeaceShieldId)
        {
	        // The peace shield handler sets the bar state itself. This row only passes its shield
	        // id and its bar.
	        _consumablesSystem.GetHandler<ConsumablePeaceShieldHandler>().SetupPeaceShieldProgressBar(basePeaceShieldId, BoostProgressBar);
        }
        
        private void OnEntryClicked()
        {
	        // The use screen receives the same id lists and entry type this row was built from.
	        ConsumableUseBoostScreenParameters param = new ConsumableUseBoostScreenParameters()
	        {
		        Consumables = Model.RelatedConsumableIds,
		        TargetContentWodIds = Model.TargetContentWodIds,
		        BoostScreenType = Model.EntryType
	        };
	        
	        EventsManager.SendEvent(new OpenScreen().Set(_UseScreen.AssetName, param));
        }

		/// <summary>
		/// Updates are stopped before the base disposal, so no further ticks redraw the progress
		/// bar after that point.
		/// </summary>
		public override void Dispose()
		{
			_updateHandler.StopUpdate();
			base.Dispose();
		}
	}
}
