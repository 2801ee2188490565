/*
 * Builds the header for a trap-producing building. It adds a trap capacity bar after the base
 * header has finished initialising. It refreshes the task list when traps change or when a trap
 * task updates.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using ElroRia.Millenium.Buildings.Widgets;
	using ElroRia.Millenium.Units.Events;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	public class TrapProducerBuildingHeader : BuildingHeader {

		[SerializeField]
		[SlotConstrain(typeof(TrapCapacityBar))]
		protected SlotContent TrapCapacityBar;

		public TrapProducerBuildingHeader() {
		}

		protected override IPromise InitializeData() {
			// The sequence lets the base header complete before the capacity bar is spawned into
			// the layout.
			return Promise.Sequence(
				() => base.InitializeData(),
				() => SpawnContentInLayout(TrapCapacityBar)
			);
		}

		protected override void AddListeners() {
			base.AddListeners();
			this.Listeners()
				.Add<TrapsUpdatedEvent>(OnTrapsUpdatedEvent)
				.Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
		}

		private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData) {
			// Only trap tasks refresh the list, while trap updates refresh it unconditionally.
			if ("TRAP".Equals(eventData.TaskType)) {
				RefreshTaskList();
			}
		}

		private void OnTrapsUpdatedEvent(TrapsUpdatedEvent eventData) {
			RefreshTaskList();
		}

		protected override string SecondaryTask {
			get { return "TRAP"; }
		}

		/// <summary>
		/// The task description is hidden once more than one task is visible.
		/// </summary>
		protected override int MaxVisibleTasksBeforeHidingDescription => 1;
    }
}
