/*
 * Shows the production detail screen for units. Its header has no decoration. It keeps the
 * displayed costs in step with the slider whenever units, hospitalized units or unit tasks change.
 */
namespace ElroRia.Millenium.Units.Widgets.Production {
	using ElroRia.Millenium.GameResources.Widgets.Cost;
	using Moonshots.Shared;
	using Millenium.Units.Events;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public sealed class UnitDetailProductionScreen : CombatAssetDetailProductionScreen {

		public UnitDetailProductionScreen() {
		}

		/// <summary>
		/// Same order as the default header, but without the Decoration slot.
		/// </summary>
		protected override IPromise SpawnHeader() {
			return Promise.Sequence(new List<Func<IPromise>> {
				() => SpawnContentInLayout(UnitPicture, UnitPicture.Parameters),
				() => SpawnContentInLayout(UnitText, UnitText.Parameters),
				() => SpawnContentInLayout(Header)
			});
		}

		protected override void AddListeners() {
			// These listeners are registered before the base class adds its own.
			this.Listeners()
			    .Add<UnitsUpdatedEvent>(OnUpdateEvent<UnitsUpdatedEvent>)
			    .Add<UnitsHospitalizedUpdatedEvent>(OnUpdateEvent<UnitsHospitalizedUpdatedEvent>)
			    .Add<ActiveTaskUpdatedEvent>(OnActiveTaskUpdatedEvent);
			
			base.AddListeners();
		}

		private void OnActiveTaskUpdatedEvent(ActiveTaskUpdatedEvent eventData)
		{
			// Only unit tasks are passed on. Task updates for other types are ignored.
			if (eventData.TaskType == "UNIT")
			{
				OnUpdateEvent(eventData);
			}
		}
		
		protected override void OnUpdateEvent<T>(T eventData) {
			// The (long) cast truncates the slider value, so 4.7 is priced as 4. The costs are
			// recomputed before the base handler runs.
			long newQuantity = (long) QuantitySlider.As<SliderWithInputField>().CurrentValue;
			ResourceCostDisplay.As<ResourceCostsDisplay>()
			                   .SetCosts(GetCosts(newQuantity));
			
			base.OnUpdateEvent(eventData);
		}
    }
}
