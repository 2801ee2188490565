/*
 * Forwards unit recruitment, revival, destruction and inventory events to the server as commands.
 * Recruitment and destroy commands are built only from event fields. The revival commands and the
 * hospitalize cheat also receive the handler's PlayerProfile. An inventory update is served by a
 * player-base query instead of a units-specific command.
 */
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Commands;
using ElroRia.Millenium.Network.Commands.Cheats;
using ElroRia.Millenium.Scripts.Units.Events;
using ElroRia.Millenium.Units.Events;
using ElroRia.Moonshots.Shared;

namespace ElroRia.Millenium.Network.Handlers {
	public class UnitsNetworkHandler : NetworkHandler {

		#region Listeners

		/// <summary>
		/// Handles the listener's setup.
		/// </summary>
		public override void AddListeners() {
			this.Listeners()
				.Add<UnitsRecruitmentEvent>(OnUnitsRecruitmentEvent)
				.Add<UnitsRecruitmentCancelEvent>(OnUnitsRecruitmentCancelEvent)
			    .Add<UnitsRecruitmentTimeSkipEvent>(OnUnitsRecruitmentTimeSkipEvent)
				.Add<UnitsDestroyEvent>(OnUnitsDestroyEvent)
				.Add<UpdateUnitsInventoryEvent>(OnUpdateUnitsInventoryEvent)
				.Add<UnitsRevivalEvent>(OnUnitsRevivalEvent)
				.Add<UnitsRevivalCancelEvent>(OnUnitsRevivalCancelEvent)
				.Add<UnitsRevivalTimeSkipEvent>(OnUnitsRevivalTimeSkipEvent)
				.Add<HospitalizeUnitsCheatEvent>(OnHospitalizeUnitsCheat)
				;
		}

		/// <summary>
		/// Handles the listeners cleanup.
		/// </summary>
		public override void RemoveListeners() {
			this.Listeners().RemoveAll();
		}
		
		#endregion
		#region Handler
		
		private void OnUnitsRecruitmentEvent(UnitsRecruitmentEvent eventData) {

			// Quantity and IsInstant go together, so an instant recruitment is the same command
			// with the flag set.
			SendCommand(new UnitsRecruitmentCommand(eventData.Quantity, eventData.IsInstant));
		}

		private void OnUnitsRecruitmentCancelEvent(UnitsRecruitmentCancelEvent eventData) {

			SendCommand(new UnitsRecruitmentCancelCommand(eventData.TaskId));
		}
		
		private void OnUnitsRecruitmentTimeSkipEvent(UnitsRecruitmentTimeSkipEvent eventData) {
			
			SendCommand(new UnitsRecruitmentTimeSkipCommand(eventData.TaskId, eventData.ConsumablesToUse, eventData.UseHardCurrency, eventData.BuyAndUse));
		}

		private void OnUnitsDestroyEvent(UnitsDestroyEvent eventData) {
			
			SendCommand(new UnitsDestroyCommand(eventData.Quantity));
		}
		
		private void OnUpdateUnitsInventoryEvent(UpdateUnitsInventoryEvent eventData) {
			
			// The event's fields are not used. Refreshing the unit inventory re-requests the
			// player base for PlayerProfile.
			SendCommand(new PlayerBaseQueryCommand(PlayerProfile));
		}
		
		private void OnUnitsRevivalEvent(UnitsRevivalEvent eventData) {
			SendCommand(new UnitsRevivalCommand(PlayerProfile, eventData.UnitsToRevive, eventData.IsInstant));
		}
		
		private void OnUnitsRevivalCancelEvent(UnitsRevivalCancelEvent eventData) {
			// Unlike recruitment cancel, no task id is taken from the event. The command is built
			// from PlayerProfile alone.
			SendCommand(new UnitsRevivalCancelCommand(PlayerProfile));
		}
		
		private void OnUnitsRevivalTimeSkipEvent(UnitsRevivalTimeSkipEvent eventData) {
			// Revival time skip is also keyed by PlayerProfile instead of a task id. Only its
			// payment fields come from the event.
			SendCommand(new UnitsRevivalTimeSkipCommand(PlayerProfile, eventData.ConsumablesToUse, eventData.UseHardCurrency, eventData.BuyAndUse));
		}

		private void OnHospitalizeUnitsCheat(HospitalizeUnitsCheatEvent eventData) {
			// The unit list from the event is sent together with PlayerProfile.
			SendCommand(new HospitalizeUnitsCheatCommand(PlayerProfile, eventData.UnitList));
		}
		
		#endregion
	}
}
