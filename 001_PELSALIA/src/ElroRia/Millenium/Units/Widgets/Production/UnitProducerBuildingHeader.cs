/*
 * Builds the header for a unit-producing building. It refreshes the task list whenever an active
 * unit task is updated.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using ElroRia.Millenium.Buildings.Widgets;
	using ElroRia.Millenium.Units.Events;
	using ElroRia.Moonshots.Shared;
	using UnityEngine;

	public class UnitProducerBuildingHeader : BuildingHeader {

		public UnitProducerBuildingHeader() {
		}

		protected override void AddListeners() {
			base.AddListeners();
			// Registered directly on EventsManager, so the matching RemoveListener call in
			// RemoveListeners is needed to detach it.
			EventsManager.AddListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
		}

		protected override void RemoveListeners() {
			base.RemoveListeners();
			EventsManager.RemoveListener<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
		}

		protected void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData) {
			// Updates for any other task type leave the list unchanged.
			if ("UNIT".Equals(eventData.TaskType)) {
				RefreshTaskList();
			}
		}

		protected override string SecondaryTask {
			get { return "UNIT"; }
		}
    }
}
