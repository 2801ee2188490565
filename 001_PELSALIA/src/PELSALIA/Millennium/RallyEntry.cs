/*
 * Renders one rally march as a list row with owner and target names, a blank base label, a rally
 * countdown bar, a capacity bar and a button. InitializeData fills every slot's parameters from
 * the model and spawns all slot widgets together. Afterwards OnDataChanged recomputes the
 * parameters and pushes them into the existing widgets. When the model's SelfUpdate flag is set,
 * the row refreshes itself from march update events; otherwise the owner must supply new data.
 */
#region Using

using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.Alliance;
using ElroRia.Millenium.WorldMap;
using ElroRia.Moonshots.Shared;
using System;
using UnityEngine;

#endregion

namespace PELSALIA.Millennium
{
	public class RallyEntry : ListEntry<RallyEntryParameters>
	{
		#region Lifecycle

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField] protected LabelSlotContent OwnerText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField] protected LabelSlotContent TargetText;

		[SlotConstrain(typeof(LabelWidget))]
		[SerializeField] protected LabelSlotContent BaseText;

		[SlotConstrain(typeof(TimeMultiTextProgressBar))]
		[SerializeField] public TimeMultiTextProgressBarSlotContent RallyProgressBar;

		[SlotConstrain(typeof(MultiTextProgressBar))]
		[SerializeField] public MultiTextProgressBarSlotContent CapacityProgressBar;

		[SlotConstrain(typeof(ExpandingButton))]
		[SerializeField] protected ExpandingButtonSlotContent Button;

		[SerializeField] private LocalizationKey _rallyOwner;
		[SerializeField] private LocalizationKey _rallyTarget;
		[SerializeField] private LocalizationKey _rallyBase;

		protected LocalizationSystem LocalizationSystem;
		protected AllianceSystem AllianceSystem;
		protected MarchSystem MarchSystem;

		protected override void Awake()
		{
			// Resolved once here, because the update methods below rely on LocalizationSystem and
			// MarchSystem being set.
			LocalizationSystem = Systems.Get<LocalizationSystem>();
			AllianceSystem = Systems.Get<AllianceSystem>();
			MarchSystem = Systems.Get<MarchSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData()
		{
			// Wires the button to OnEntryClick, which forwards the model's March to the model's
			// Action.
			Button.Parameters.Action = OnEntryClick;

			UpdateComponentsParameters();

			// The returned promise settles once the base initialization and all six slot spawns
			// are done.
			return Promise.All(
				base.InitializeData(),
				SpawnContentInLayout(OwnerText, OwnerText.Parameters),
				SpawnContentInLayout(TargetText, TargetText.Parameters),
				SpawnContentInLayout(BaseText, BaseText.Parameters),
				SpawnContentInLayout(RallyProgressBar, RallyProgressBar.Parameters),
				SpawnContentInLayout(CapacityProgressBar, CapacityProgressBar.Parameters),
				SpawnContentInLayout(Button, Button.Parameters));
		}

		protected override void AddListeners()
		{
			// Only entries with SelfUpdate listen, and RemoveListeners clears whatever this entry
			// registered.
			if (Model.SelfUpdate)
			{
				this.Listeners().Add<MarchesUpdatedEvent>(OnMarchesUpdatedEvent);
			}
		}

		protected override void RemoveListeners()
		{
			this.Listeners().RemoveAll();
		}

		private void OnMarchesUpdatedEvent(MarchesUpdatedEvent eventData)
		{
			long marchId = Model.March.MarchData.Id;

			if (eventData.RemovedMarches.FindIndex(removedMarch => removedMarch.MarchId == marchId) != -1)
			{
                //This panel controller will be destroyed, the checkup and subsquently the removal of the list
                //entry is handled by the march system
                return;
            }

			// Updates for other marches are ignored; a match replaces the model's march and
			// refreshes the row.
			int index = eventData.UpdatedMarches.FindIndex(updatedMarch => updatedMarch.March.MarchData.Id == marchId);
			
			if (index == -1)
			{
				return;
			}
			Model.March = eventData.UpdatedMarches[index].March;
			OnDataChanged();
		}

		public override void Dispose()
		{
			Model = null;
			base.Dispose();
		}

		protected override IPromise OnDataChanged()
		{
			UpdateComponentsParameters();
			UpdateComponentsData();

			return base.OnDataChanged();
		}

		private void UpdateCapacityProgressBarParameters()
		{
			long count = MarchSystem.MarchHelper.GetMarchUnitCount(Model.March);
			long capacity = MarchSystem.MarchHelper.GetMarchCapacity(Model.March);
			// Slots 0 and 2 get the count and the capacity, and the bar fill is their ratio, e.g.
			// 30 of 120 gives 0.25. The float cast avoids integer division, which would give 0.
			CapacityProgressBar.Parameters.Texts[0].Text = count.ToString();
			CapacityProgressBar.Parameters.Texts[2].Text = capacity.ToString();
			CapacityProgressBar.Parameters.Value = (float) count / capacity;
		}

		private void UpdateComponentsParameters()
		{
			// Names come from the world map helper by player id, wrapped in the localized owner
			// and target texts.
			OwnerText.Parameters.Text = LocalizationSystem.Text(_rallyOwner, Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(Model.March.MarchData.PlayerId));
			TargetText.Parameters.Text = LocalizationSystem.Text(_rallyTarget, Systems.Get<WorldMapSystem>().WorldMapHelper.GetPlayerName(Model.March.TargetPlayerId));

			BaseText.Parameters.Text = string.Empty;

			// Without duration data the rally bar keeps its previous times. For example, a 600 s
			// duration with 150 s elapsed gives 450 s remaining.
			if (Model.March.DurationData != null)
			{
				RallyProgressBar.Parameters.TotalTime = Model.March.DurationData.SecondsDuration;
				RallyProgressBar.Parameters.RemainingTime = Model.March.DurationData.SecondsDuration - Model.March.DurationData.SecondsSinceStart;
			}

			UpdateCapacityProgressBarParameters();
		}

		private void UpdateComponentsData()
		{
			// Each widget is updated in place with the parameters computed by
			// UpdateComponentsParameters, so that method must run first.
			OwnerText.As<LabelWidget>().UpdateData(OwnerText.Parameters);
			TargetText.As<LabelWidget>().UpdateData(TargetText.Parameters);
			BaseText.As<LabelWidget>().UpdateData(BaseText.Parameters);
			// The capacity bar is pushed its new parameters along with the other widgets.
			RallyProgressBar.As<TimeMultiTextProgressBar>().UpdateData(RallyProgressBar.Parameters);
			CapacityProgressBar.As<MultiTextProgressBar>().UpdateData(CapacityProgressBar.Parameters);
		}

		private void OnEntryClick()
		{
			// A null Action makes the click do nothing.
			if (Model.Action != null)
			{
				Model.Action(Model.March);
			}
		}

		#endregion Lifecycle
	}

	#region Misc

	/// <summary>
	/// There was no way to separate the list entry into a mining entry the own one and mining entry an other players entry so I had to add a Selfupdate for registering the event.
	/// </summary>
	[Serializable]
	public class RallyEntryParameters : MarchEntryParameters
	{
        /// <summary>
        /// Read only by AddListeners, where true subscribes the entry to march updates.
        /// </summary>
        public bool SelfUpdate;

		public override object Clone()
		{
			// Copies the three fields into a new instance.
			return new RallyEntryParameters { March = March, Action = Action, SelfUpdate = SelfUpdate };
		}
	}

	public class SetupRallyDialogParameters : DialogParameters                    //The class is used to call rally setup panel and push a model to the panel
	{
        public MarchSetupModel MarchSetupModel;
        /// <summary>
        /// Returns this so the call can be chained after construction.
        /// </summary>
        public SetupRallyDialogParameters Set(MarchSetupModel marchSetupModel)
			{
            MarchSetupModel = marchSetupModel;
            return this;
			}

		}
	#endregion Misc
}
