/*
 * Wraps a trap capacity bar and only spawns that slot.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using Moonshots.Shared;
	using UnityEngine;

	public class TrapDetailCapacity : Widget<WidgetParameters> {
		[SerializeField]
		[SlotConstrain(typeof(TrapCapacityBar))]
		protected SlotContent TrapCapacityBar;

		public TrapDetailCapacity() {
		}

		protected override IPromise InitializeData() {
			return Promise.All(
				SpawnContentInLayout(TrapCapacityBar)
			);
		}
    }
}
