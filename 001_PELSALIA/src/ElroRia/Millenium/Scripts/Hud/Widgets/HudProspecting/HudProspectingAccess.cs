/*
 * Drives a HUD toggle button that enters or leaves prospecting and shows the combined basic and
 * premium probe count. The button is shown only while prospecting is possible, no base teleport is
 * running and the world map has reported ready. That condition is rechecked on every subscribed
 * event and on each prospecting system update. Pressing the button sends a navigation or
 * game-state event, and game-state changes set the toggle back to match the actual state.
 * AddListeners and RemoveListeners pair the event, update and ready subscriptions.
 */
using System;
using System.Globalization;
using UnityEngine;
using PELSALIA.Millennium;
using ElroRia.Millenium.Prospecting;
using ElroRia.Millenium.Scripts.GameState.Events;
using ElroRia.Millenium.Scripts.Hud.Events;
using ElroRia.Millenium.UI.GoTo;
using ElroRia.Millenium.UI.GoTo.Events;
using ElroRia.Moonshots;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Scripts.Hud.Widgets.HudProspecting
{
	public class HudProspectingAccess : Widget<WidgetParameters>
	{
		[SerializeField, SlotConstrain(typeof(BasicToggleButtonWidget))]
		private BasicToggleButtonSlotContent _toggleButton;

		/// <summary>
		/// Set between the teleport start and finish events; _worldmapReady is set once by the
		/// ready callback and is never cleared here.
		/// </summary>
		private bool _isTeleporting;
		private ProspectingSystem _prospectingSystem;
		private bool _worldmapReady;

		private ProspectingSystem ProspectingSystem
		{
			get
			{
				// A null result is not cached, so the lookup is retried on the next access.
				if (_prospectingSystem == null)
				{
					_prospectingSystem = Systems.Get<ProspectingSystem>();
				}

				return _prospectingSystem;
			}
		}

		protected override IPromise InitializeData()
		{
			// Text and action are set before spawning so the button appears with the current
			// count.
			_toggleButton.Parameters.LocalizedText = this.GetAmountOfProbesText();
			_toggleButton.Parameters.Action = this.OnAccessorButtonPressed;

			return Promise.All(
				SpawnContentInLayout(_toggleButton, _toggleButton.Parameters)
			);
		}

		public override void OnInitialized()
		{
			base.OnInitialized();

			// Runs after base initialization because the visibility check uses the spawned
			// button's contentInstance.
			UpdateToggleButtonVisibility();
		}

		protected override void AddListeners()
		{
			this.Listeners()
				.Add<GameStateActuallyChangedEvent>(OnGameStateActuallyChangedEvent)
				.Add<PlayShowHudProspectingAccessAnimationEvent>(OnPlayShowProspectingAccessAnimationEvent)
				.Add<TeleportPlayerBaseFinishedEvent>(OnTeleportPlayerBaseFinishedEvent)
				.Add<PlayerBaseTeleportStartedEvent>(OnPlayerBaseTeleportStartedEvent)
				.Add<StatsUpdatedEvent>(OnStatsUpdatedEvent)
				.Add<BuildingsUpdatedEvent>(OnBuildingsUpdatedEvent);

			base.AddListeners();

			var prospectingSystem = this.ProspectingSystem;
			if(prospectingSystem)
			{
				prospectingSystem.AddToUpdate(this.OnProspectingSystemUpdate);
			}

			Systems.Get<ReadySystem>().OnReady<WorldmapReadyComponent>(OnWorldmapReady);
		}

		protected override void RemoveListeners()
		{
			// Drops every event listener registered in AddListeners.
			this.Listeners().RemoveAll();

			var prospectingSystem = this.ProspectingSystem;
			if(prospectingSystem)
			{
				prospectingSystem.RemoveFromUpdate(this.OnProspectingSystemUpdate);
			}

			var readySystem = Systems.Get<ReadySystem>();
			if(readySystem)
			{
				readySystem.RemoveOnReady<WorldmapReadyComponent>(OnWorldmapReady);
			}
		}

		private void UpdateToggleButtonVisibility()
		{
			// For example, if prospecting is allowed and no teleport is running but the world map
			// is not ready yet, the button stays hidden.
			_toggleButton.contentInstance.gameObject.SetActive(this.ProspectingSystem.CanProspect && !_isTeleporting && _worldmapReady);
		}

		private String GetAmountOfProbesText()
		{
			var amountOfBasicProbes = ProspectingSystem.BasicProbesAmmount;
			var amountOfPremiumProbes = ProspectingSystem.PremiumProbesAmmount;
			var amountOfProbes = amountOfBasicProbes + amountOfPremiumProbes;

			// Basic and premium probes are summed, so 3 basic and 2 premium give "5", formatted
			// with the current culture.
			return Convert.ToString(amountOfProbes, CultureInfo.CurrentCulture);
		}

		private void OnAccessorButtonPressed(Boolean isActiveNow)
		{
			// isActiveNow is the toggle's new state: on navigates to prospecting, off returns to
			// the world map.
			if(isActiveNow)
			{
				EventsManager.SendEvent(new GoToEvent().Set(GoToType.GoToProspecting, 0));
			}
			else
			{
				EventsManager.SendEvent(new ChangeGameStateEvent().Set(GameStateEnum.WORLD_MAP));
			}
		}

		private void OnProspectingSystemUpdate()
		{
			UpdateToggleButtonVisibility();

			_toggleButton.Parameters.LocalizedText = GetAmountOfProbesText();
			// Parameters are re-applied so the spawned widget shows the new count.
			_toggleButton.As<BasicToggleButtonWidget>().ApplyParameters(_toggleButton.Parameters);
		}

		private void OnPlayShowProspectingAccessAnimationEvent(PlayShowHudProspectingAccessAnimationEvent eventData)
		{
			// Activates the whole widget; the button inside still follows
			// UpdateToggleButtonVisibility.
			gameObject.SetActive(true);
		}

		private void OnGameStateActuallyChangedEvent(GameStateActuallyChangedEvent eventData)
		{
			// The toggle is forced on when prospecting is entered by any route and off when it is
			// left; other transitions leave its value alone.
			if(eventData.ActiveGameState == GameStateEnum.PROSPECTING)
			{
				_toggleButton.Parameters.StartingValue = true;
				_toggleButton.As<BasicToggleButtonWidget>().ApplyParameters(_toggleButton.Parameters);
			}
			else if(eventData.PreviousGameState == GameStateEnum.PROSPECTING)
			{
				_toggleButton.Parameters.StartingValue = false;
				_toggleButton.As<BasicToggleButtonWidget>().ApplyParameters(_toggleButton.Parameters);
			}

			UpdateToggleButtonVisibility();
		}

		private void OnTeleportPlayerBaseFinishedEvent(TeleportPlayerBaseFinishedEvent eventData)
		{
			_isTeleporting = false;
			UpdateToggleButtonVisibility();
		}

		private void OnPlayerBaseTeleportStartedEvent(PlayerBaseTeleportStartedEvent eventData)
		{
			_isTeleporting = true;
			UpdateToggleButtonVisibility();
		}

		private void OnStatsUpdatedEvent(StatsUpdatedEvent eventData)
		{
			UpdateToggleButtonVisibility();
		}

		private void OnBuildingsUpdatedEvent(BuildingsUpdatedEvent eventData)
		{
			UpdateToggleButtonVisibility();
		}

		private void OnWorldmapReady(WorldmapReadyComponent worldmap)
		{
			_worldmapReady = true;
			UpdateToggleButtonVisibility();
		}
	}
}
