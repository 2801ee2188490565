using Com.Elroria.Millennium.Protobuf.Building;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;

using System.Collections.Generic;
using ElroRia.Moonshots.Millenium.Consumables.Events;
using ElroRia.Millenium.Buildings;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Events;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	/// <summary>
	/// Asks the server to construct a building in a slot, either now or as a timed task.
	/// </summary>
	public sealed class ConstructBuildingCommand : ClientServerCommand<ConstructBuildingRequest, ConstructBuildingResponse>
	{
		private readonly int _buildingId;

		public ConstructBuildingCommand(long slotId, long buildingId, bool isInstant)
			: base((int)GameCommands.ConstructBuilding)
		{
			// The id is narrowed to int, so values outside the int range do not keep their value.
			_buildingId = (int)buildingId;
			Request.WodId = _buildingId;
			Request.SlotId = (int)slotId;
			Request.InstantConstruct = isInstant;
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}

		public override void ProcessResponse(ConstructBuildingResponse response)
		{
			List<IBuilding> buildings;
			List<IBuildingTask> tasksUpdated;

			if (response.Error != null)
			{
				// On error, the dialog names the building by looking up its localized name from
				// the requested id, so the id must resolve to a known building.
				BuildingSystem buildingSystem = Systems.Get<BuildingSystem>();
				IBuildingWod buildingWod = buildingSystem.GetBuildingWod(_buildingId);
				IBuildingCharacteristicWod buildingCharacteristicWod = buildingSystem.GetCharacteristicWod_System(buildingWod.CharacteristicId);
				LocalizationSystem localizationSystem = Systems.Get<LocalizationSystem>();
				string buildingName = localizationSystem.Text(buildingCharacteristicWod.Names);
				CommandsUtils.OpenErrorDialog(response.Error, buildingName);

				throw new CommandException(response.Error, base.MessageId);
			}

			buildings = response.Building.ToIBuildingList();
			tasksUpdated = response.BuildingTask.ToIBuildingTaskList();
			ServerBuildingsUpdatedEvent serverBuildingsUpdatedEvent = new ServerBuildingsUpdatedEvent().WithBuildings(buildings, ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsPartial);

			// A reply without building tasks is treated as instant, and only then are slot
			// restrictions refreshed. Otherwise the task is attached to the buildings event
			// instead.
			bool isInstantUpgrade = tasksUpdated == null || tasksUpdated.Count == 0;
			if (isInstantUpgrade)
			{
				EventsManager.SendEvent<ServerSlotsUpdatedEvent>(new ServerSlotsUpdatedEvent().Set(response.SlotRestrictionWodIds));
			}
			else
			{
				serverBuildingsUpdatedEvent.WithTasksUpdated(tasksUpdated, ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsPartial);
			}
			EventsManager.SendEvent<ServerBuildingsUpdatedEvent>(serverBuildingsUpdatedEvent);
			EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
			// The constructed event may carry a null or empty task list when construction was
			// instant.
			EventsManager.SendEvent<ServerConstructedBuildingEvent>(new ServerConstructedBuildingEvent().Set(tasksUpdated));
			EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.ConsumableList));
		}

		public override void ProcessMockResponse()
		{
			// The mock builds a fake success reply. It has no task when construction is instant
			// and a full-length task otherwise, so both paths run without a server.
			int constructionTimeSeconds = Systems.Get<BuildingSystem>().GetConstructionTimeSeconds(Request.WodId);
			ConstructBuildingResponse response = new ConstructBuildingResponse
			{
				StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>(),
				Building = new Com.Elroria.Millennium.Protobuf.Building.Building
				{
					SlotId = Request.SlotId,
					WodId = Request.WodId
				},
				BuildingTask = Request.InstantConstruct ? null : new Com.Elroria.Millennium.Protobuf.Building.BuildingTask
				{
					SlotId = Request.SlotId,
					TaskDuration = new Com.Elroria.Millennium.Protobuf.TaskDuration
					{
						SecondsDuration = constructionTimeSeconds,
						SecondsUntilEnd = constructionTimeSeconds
					}
				},
				Error = null
			};
			ProcessResponse(response);
		}
	}
}
