using ElroRia.Moonshots.Millenium.Consumables.Handlers;
using ElroRia.Millenium.Consumables.Widgets.UseScreens.Commons;
using ElroRia.Millenium.Tasks.Widgets;
using ElroRia.Moonshots.Millenium.Consumables;
using ElroRia.Moonshots.Shared;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Millenium.Consumables.Widgets.UseScreens
{
	/// <summary>
	/// Screen for spending time-skip consumables on one task, from inventory or by purchase, with a
	/// preview of the time skipped.
	/// </summary>
	public class ConsumableUseTimeSkipScreen : ConsumableUseScreen<ConsumableUseTimeSkipScreenParameters>
	{
		protected override IPromise InitializeData()
		{
			return base.InitializeData().Then<Widget>(() => this.SpawnContentInLayout(this.UseProgression, new TaskWidgetModel(base.Model.ActiveTask)), null);
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			this.Listeners().Add<ActiveTaskUpdatedEvent>(new Action<ActiveTaskUpdatedEvent>(this.OnActiveTaskUpdated));
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			this.Listeners().RemoveAll();
		}

		private void OnActiveTaskUpdated(ActiveTaskUpdatedEvent eventData)
		{
			// Only updates for the same task type and item replace the model; a null task in the
			// event is ignored so the screen keeps its last task.
			if (eventData.TaskType == base.Model.ActiveTask.Type && eventData.ActiveTask != null && base.Model.ActiveTask.WodItemId == eventData.ActiveTask.WodItemId)
			{
				base.Model.ActiveTask = eventData.ActiveTask;
				this.RefreshProgression();
				this.UpdateMaximumUse();
			}
		}

		protected override void RefreshProgression()
		{
			// While updates are paused, the progression bar keeps its current state.
			if (this._pauseUpdates)
			{
				return;
			}
			base.RefreshProgression();
			// The slot may hold content that is not a time-skip bar, so the cast is checked before
			// refreshing the button text.
			if (this.UseProgression.As<ConsumableUseTimeSkipProgressionBar>() != null)
			{
				this.UseProgression.As<ConsumableUseTimeSkipProgressionBar>().RefreshCompleteButtonText();
			}
		}

		protected override void UpdateMaximumUse()
		{
			if (this._selectedConsumableEntry != null)
			{
				ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
				int maximumUsableTimeSkip = consumablesSystem.GetMaximumUsableTimeSkip(this._selectedConsumableEntry.Model.ConsumableId, base.Model.ActiveTask);
				int affordableCount = (!this._selectedConsumableEntryIsFromInventory) ? consumablesSystem.GetMaximumBuyableSliderValue(this._selectedConsumableEntry.Model.ConsumableId, 0) : Systems.Get<InventorySystem>().GetConsumableCountById(this._selectedConsumableEntry.Model.ConsumableId, 0);
				// The slider maximum is the smaller of what is useful for the task and what can be
				// paid for, e.g. 5 useful and 3 owned gives 3.
				int sliderMaximum = Mathf.Min(maximumUsableTimeSkip, affordableCount);
				this.UseInput.As<ConsumableUseInput>().SetMaximum(sliderMaximum);
			}
		}

		protected override List<int> GetConsumables(ConsumablesSystem.ConsumableSource canBeBought)
		{
			ConsumableTimeSkipHandler handler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableTimeSkipHandler>();
			return handler.GetConsumablesForTask(base.Model.ActiveTask, canBeBought);
		}

		protected override void UseConsumable(int consumableId, int amount, bool isFromInventory)
		{
			ConsumableTimeSkipHandler handler = Systems.Get<ConsumablesSystem>().GetHandler<ConsumableTimeSkipHandler>();
			handler.UseTimeSkipConsumable(consumableId, amount, !isFromInventory, base.Model.ActiveTask);
		}

		protected override void UpdateProgression(int consumableId, int quantity)
		{
			ConsumablesSystem consumablesSystem = Systems.Get<ConsumablesSystem>();
			// Widened to long before multiplying so a large duration times quantity cannot
			// overflow int.
			long skippedDuration = (long)consumablesSystem.GetTimeSkippedDuration(consumableId) * (long)quantity;
			this.UseProgression.As<ConsumableUseTimeSkipProgressionBar>().SetSecondaryProgressbarValue((float)skippedDuration);
		}

		protected override void UpdateConsumableSelection(ConsumableEntry consumableEntry)
		{
			base.UpdateConsumableSelection(consumableEntry);
			// Clearing the selection also clears the skip preview.
			if (consumableEntry == null)
			{
				this.UseProgression.As<ConsumableUseTimeSkipProgressionBar>().SetSecondaryProgressbarValue(0f);
			}
		}

		[SerializeField]
		[SlotConstrain(typeof(ConsumableUseTimeSkipProgressionBar))]
		protected SlotContent UseProgression;
	}
}
