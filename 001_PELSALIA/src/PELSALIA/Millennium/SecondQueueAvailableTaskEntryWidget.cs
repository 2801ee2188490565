/*
 * Shows a second-queue entry in one of two states, chosen by the model's SecondQueueActivated
 * flag. When active, it shows an expiration background and a countdown label that an update
 * handler refreshes once per second. When inactive, it shows a button that sends a go-to event
 * toward the consumable boost screen. InitializeData builds the initial content and OnInitialized
 * creates the handler. OnDataChanged adds or disposes the button and the timer to match the flag
 * before calling the base, and RemoveListeners stops the handler.
 */
using System;
using ElroRia.Millenium.Tasks;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots.Shared;
using UnityEngine;
using Math = System.Math;

namespace PELSALIA.Millennium
{
	public class SecondQueueAvailableTaskEntryWidget : Widget<SecondQueueAvailableTaskEntryWidgetParameters>
	{
		[SerializeField, SlotConstrain(typeof(DefaultButtonWidget))] protected DefaultButtonSlotContent Action;
		[SerializeField, SlotConstrain(typeof(LabelWidget))]         protected LabelSlotContent ExpirationTimer;
		[SerializeField, SlotConstrain(typeof(ImageWidget))]         protected ImageSlotContent ExpirationBackground;
		[SerializeField, SlotConstrain(typeof(LabelWidget))]         protected LabelSlotContent Description;
		[SerializeField, SlotConstrain(typeof(ImageWidget))]         protected ImageSlotContent Icon;

		private UpdateHandler    _updateHandler;
		private LabelWidget      _expirationTimerWidget;

		private string IconSprite => Systems.Get<IAffixesHolder>().Affixes.TaskIconName.Format(Model.TaskType);

		/// <summary>
		/// Remaining time until FinishTime by the local clock, clamped to zero so that a past
		/// finish time shows 0 rather than a negative count.
		/// </summary>
		private float SecondsLeft => (float)(Math.Max((Model.FinishTime - DateTime.Now).TotalSeconds, 0));

		protected override IPromise InitializeData()
		{
			Icon.Parameters.SpriteId = IconSprite;
			var descriptionAffix = Model.SecondQueueActivated
				? Systems.Get<IAffixesHolder>().Affixes.SecondQueueTaskExpiration
				: Systems.Get<IAffixesHolder>().Affixes.SecondQueueTaskDeactivated;
			Description.Parameters.Text = descriptionAffix.Format(Model.TaskType);

			return Promise.All(SpawnActionButton(), SpawnExpirationTimer(), SpawnContentInLayout(Description, Description.Parameters), SpawnContentInLayout(Icon, Icon.Parameters));
		}

		public override void OnInitialized()
		{
			// The handler is created only once, so a repeated initialization reuses it instead of
			// adding a second one-second tick.
			if (_updateHandler == null)
			{
				_updateHandler = this.CreateUpdateHandler(UpdateExpirationTimer, 1.0f);
			}

			if (Model.SecondQueueActivated)
			{
				_expirationTimerWidget = ExpirationTimer.As<LabelWidget>();
				// Stopping before starting restarts the tick, and the 0 delay makes the first
				// refresh happen right away.
				_updateHandler.StopUpdate();
				_updateHandler.StartUpdate(0f);
			}

			base.OnInitialized();
		}

		protected override IPromise OnDataChanged()
		{
			UpdateDescription();

			return Promise.All(SpawnActionButton(), SpawnExpirationTimer()).Then(() => base.OnDataChanged());
		}

		private void OnActivateSecondQueue()
		{
			// The go-to event carries the stat id that the second-queue task order maps to this
			// entry's task type.
			int statWodId = Systems.Get<MillenniumTaskSystem>().SecondQueueTaskOrder.GetStatWodIdByTaskType(Model.TaskType);
			EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToConsumableUseBoostScreen, 2).SetParameters(statWodId));
		}

		private void UpdateExpirationTimer()
		{
			// Ticks can arrive before the label is spawned or after it is disposed; in both cases
			// the field is null.
			if (_expirationTimerWidget == null)
			{
				return;
			}
			_expirationTimerWidget.SetTextRaw(SecondsLeft.ToTimeString());
		}

		protected override void RemoveListeners()
		{
			_updateHandler?.StopUpdate();
			base.RemoveListeners();
		}

		private IPromise SpawnActionButton()
		{
			var widget = Action.As<DefaultButtonWidget>();
			// When active, an existing button is removed; when inactive, one is spawned only if
			// none exists, so repeated data changes add no duplicates.
			if (Model.SecondQueueActivated)
			{
				if (widget != null)
				{
					Action.Dispose();
				}
			}
			else if (widget == null)
			{
				Action.Parameters.Action = OnActivateSecondQueue;
				return SpawnContentInLayout(Action, Action.Parameters);
			}

			return Promise.Resolved();
		}

		private IPromise SpawnExpirationTimer()
		{
			_expirationTimerWidget = ExpirationTimer.As<LabelWidget>();
			var expirationBackgroundWidget = ExpirationBackground.As<ImageWidget>();
			if (Model.SecondQueueActivated)
			{
				if (_expirationTimerWidget == null)
				{
					// Seeds the label with the current countdown so it shows a value before the
					// first tick.
					ExpirationTimer.Parameters.LocalizedText = SecondsLeft.ToTimeString();
					// The background spawns before the label; once both exist, the field, which
					// was null, is read again and the timer restarts.
					return Promise.Sequence(
							() => SpawnContentInLayout(ExpirationBackground, ExpirationBackground.Parameters),
							() => SpawnContentInLayout(ExpirationTimer, ExpirationTimer.Parameters))
						.Then(() =>
						{
							_expirationTimerWidget = ExpirationTimer.As<LabelWidget>();
							if (_updateHandler != null)
							{
								_updateHandler.StopUpdate();
								_updateHandler.StartUpdate(0f);
							}
						});
				}

				if (_updateHandler != null)
				{
					_updateHandler.StopUpdate();
					_updateHandler.StartUpdate(0f);
				}
			}
			else
			{
				if (_expirationTimerWidget != null)
				{
					ExpirationTimer.Dispose();
					// Clearing the field turns later ticks into no-ops.
					_expirationTimerWidget = null;
				}

				if (expirationBackgroundWidget != null)
				{
					ExpirationBackground.Dispose();
				}
			}

			return Promise.Resolved();
		}

		private void UpdateDescription()
		{
			var description = Description.As<LabelWidget>();
			if (Model.SecondQueueActivated)
			{
				description.SetText(Systems.Get<IAffixesHolder>().Affixes.SecondQueueTaskExpiration.Format(Model.TaskType));
			}
			else
			{
				description.SetText(Systems.Get<IAffixesHolder>().Affixes.SecondQueueTaskDeactivated.Format(Model.TaskType));
			}
		}
	}
}
