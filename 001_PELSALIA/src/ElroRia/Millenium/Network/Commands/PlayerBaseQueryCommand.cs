using System;
using System.Collections.Generic;
using Assets.ElroRia.Millenium.Scripts.Network.Events;
using Com.Elroria.Millennium.Protobuf.Base;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Research;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Units.Data;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	/// <summary>
	/// Loads the full state of the player's base in one reply and republishes every part of it as a
	/// separate event. Most lists are flagged complete, so listeners can replace their current
	/// state instead of merging into it.
	/// </summary>
	public sealed class PlayerBaseQueryCommand : ClientServerCommand<PlayerBaseQueryRequest, PlayerBaseQueryResponse>
	{
		public readonly PlayerData PlayerProfile;

		public PlayerBaseQueryCommand(PlayerData playerProfile)
			: base((int)GameCommands.PlayerBaseQuery)
		{
			// The base id comes from the account system, so that system must already hold it when
			// this command is built.
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
			PlayerProfile = playerProfile;
		}

		public override void ProcessResponse(PlayerBaseQueryResponse response)
		{
			if (response.Error == null)
			{
				EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
				List<UnitTask> parsedUnitTasks = ParseAllUnitTasks(response);
				EventsManager.SendEvent<ServerUnitTasksUpdatedEvent>(new ServerUnitTasksUpdatedEvent().Set(parsedUnitTasks, ServerListCompleteState.ListIsComplete));
				IList<TrapTask> parsedTrapTasks = ParseAllTrapTasks(response);
				EventsManager.SendEvent<ServerTrapTasksUpdatedEvent>(new ServerTrapTasksUpdatedEvent().Set(parsedTrapTasks, ServerListCompleteState.ListIsComplete));
				IList<ResearchTask> now = ParseAllResearchTasks(response);
				EventsManager.SendEvent<ServerResearchTasksUpdatedEvent>(new ServerResearchTasksUpdatedEvent().Set(now, ServerListCompleteState.ListIsComplete));
				// The hospital task is stored on the profile before the hospitalized units event
				// below, because that event reads PlayerProfile.HospitalTask.
				PlayerProfile.UpdateHospitalTask(response.HospitalsTaskList);
				EventsManager.SendEvent<ServerUpdatedShieldExpirationTimeEvent>(new ServerUpdatedShieldExpirationTimeEvent().SetSecondsUntilExpired(response.ShieldSecondsRemaining));
				EventsManager.SendEvent<ServerUpdatedShieldDurationEvent>(new ServerUpdatedShieldDurationEvent(response.ShieldDurationSeconds));
				EventsManager.SendEvent<ServerHospitalizedUnitsUpdatedEvent>(new ServerHospitalizedUnitsUpdatedEvent().Set(response.HospitalizedUnitsList, PlayerProfile.HospitalTask));
				EventsManager.SendEvent<ServerTrapsUpdatedEvent>(new ServerTrapsUpdatedEvent().Set(response.TrapsList, ServerListCompleteState.ListIsComplete));
				// Buildings and building tasks travel in one event, both marked complete, so a
				// listener can rebuild slots and their timers together.
				EventsManager.SendEvent<ServerBuildingsUpdatedEvent>(new ServerBuildingsUpdatedEvent().WithBuildings(response.BuildingList.ToIBuildingList(), ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsComplete).WithTasksUpdated(response.BuildingTaskList.ToIBuildingTaskList(), ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsComplete));
				EventsManager.SendEvent<ServerResearchUpdatedEvent>(new ServerResearchUpdatedEvent().Set(response.ResearchList, ServerListCompleteState.ListIsComplete));
				// Teleport information may be absent. The unstable terrain timers are then not
				// sent and keep whatever they last held.
				if (response.TeleportInformation != null)
				{
					// The server gives remaining seconds, which are turned into absolute times
					// from the current clock. For example, a current time of 1000 and 300 seconds
					// until stabilized gives 1300.
					EventsManager.SendEvent<UnstableTerrainTimersUpdatedEvent>(new UnstableTerrainTimersUpdatedEvent().Set(TimestampUtil.CurrentTime + response.TeleportInformation.SecondsUntilBaseIsStabilized, TimestampUtil.CurrentTime + response.TeleportInformation.SecondsUntilRandomTeleport));
				}
				EventsManager.SendEvent<ServerInitializeStartedMissionsEvent>(new ServerInitializeStartedMissionsEvent().Set(response.MissionRefreshSecondsRemaining, response.StartedMissions));
				EventsManager.SendEvent<ServerUnitsUpdatedEvent>(new ServerUnitsUpdatedEvent().Set(response.UnitsList, ServerListCompleteState.ListIsComplete));
				EventsManager.SendEvent<ServerSlotsUpdatedEvent>(new ServerSlotsUpdatedEvent().Set(response.SlotRestrictionWodIds));
				EventsManager.SendEvent<ServerPremiumSlotsUpdatedEvent>(new ServerPremiumSlotsUpdatedEvent().Set(response.UnlockedPremiumSlotWodIds));
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, base.MessageId);
			}
		}

		/// <summary>
		/// Converts each network research task into the client form, keeping the server order. An
		/// empty list gives an empty result.
		/// </summary>
		private IList<ResearchTask> ParseAllResearchTasks(PlayerBaseQueryResponse response)
		{
			int count = response.ResearchTaskList.Count;
			List<ResearchTask> list = new List<ResearchTask>(count);
			for (int i = 0; i < count; i++)
			{
				Com.Elroria.Millennium.Protobuf.Research.ResearchTask researchTask = response.ResearchTaskList[i];
				ResearchTask parsedTask = ResearchTaskExtensions.Parse(researchTask);
				list.Add(parsedTask);
			}
			return list;
		}

		private IList<TrapTask> ParseAllTrapTasks(PlayerBaseQueryResponse response)
		{
			int count = response.TrapsTaskList.Count;
			List<TrapTask> list = new List<TrapTask>(count);
			for (int i = 0; i < count; i++)
			{
				Com.Elroria.Millennium.Protobuf.Military.TrapsTask trapsTask = response.TrapsTaskList[i];
				TrapTask trapTask = TrapsTaskExtensions.Parse(trapsTask);
				list.Add(trapTask);
			}
			return list;
		}

		private static List<UnitTask> ParseAllUnitTasks(PlayerBaseQueryResponse response)
		{
			int count = response.UnitsTaskList.Count;
			List<UnitTask> list = new List<UnitTask>(count);
			for (int i = 0; i < count; i++)
			{
				Com.Elroria.Millennium.Protobuf.Military.UnitsTask unitsTask = response.UnitsTaskList[i];
				UnitTask unitTask = UnitsTaskExtensions.Parse(unitsTask);
				list.Add(unitTask);
			}
			return list;
		}

		public override void ProcessMockResponse()
		{
			throw new NotImplementedException();
		}
	}
}
