/*
 * Shows trap capacity as a bar: the used capacity from TrapsSystem against the trap capacity stat.
 * Both systems are fetched in InitializeData, so Capacity and Value can only be read after that.
 * The bar redraws on trap updates and on active-task updates.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using Moonshots.Shared;
	using Millenium.Scripts.Units.Widgets.Common;
	using Millenium.Units.Events;
	using Millennium.Stats;

	public class TrapCapacityBar : BuildingCapacityBar {
		protected override float Capacity {
			// Reads the current value of the trap capacity stat and converts it to float for the
			// base bar.
			get { return (float)_statsSystem.GetStatById(_statsSystem.StatsHelper.TrapCapacityWodId).Value; }
		}

		protected override float Value {
			get { return _trapsSystem.GetUsedCapacity(); }
		}
		
		private TrapsSystem _trapsSystem;
		private MillenniumStatsSystem _statsSystem;

		public TrapCapacityBar() {
		}
		
		protected override IPromise InitializeData() {
			_trapsSystem = Systems.Get<TrapsSystem>();
			_statsSystem = Systems.Get<MillenniumStatsSystem>();
			
			return base.InitializeData();
		}

		protected override void AddListeners() {
			base.AddListeners();
			// Active-task updates are not filtered by task type here, so a change to any task
			// triggers a redraw.
			this.Listeners()
			    .Add<TrapsUpdatedEvent>(OnUpdateEvent<TrapsUpdatedEvent>)
			    .Add<ActiveTaskUpdatedEvent>(OnUpdateEvent<ActiveTaskUpdatedEvent>);
		}
		
		protected override void RemoveListeners() {
			base.RemoveListeners();
			EventsManager.RemoveAll(this.Listeners());
		}
		
		/// <summary>
		/// Both event types lead to the same redraw. The event data itself is ignored.
		/// </summary>
		protected void OnUpdateEvent<T>(T eventData) where T : GameEvent {
			UpdateDisplay();
		}
	}
}
