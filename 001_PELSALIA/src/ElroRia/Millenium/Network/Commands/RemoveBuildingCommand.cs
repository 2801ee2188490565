using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Building;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Buildings;
using ElroRia.Moonshots.Millenium.Network.Exceptions;

using System;
using Com.Elroria.Millennium.Protobuf;

using Building=ElroRia.Moonshots.Millenium.Buildings.Data.Building;

namespace ElroRia.Millenium.Network.Commands
{
	/// <summary>
	/// Asks the server to remove the building in a slot. It clears the slot locally and drops any
	/// building tasks in that slot.
	/// </summary>
	public sealed class RemoveBuildingCommand : ClientServerCommand<RemoveBuildingRequest, RemoveBuildingResponse>
	{
		private readonly IBuilding _currentBuilding;

		public RemoveBuildingCommand(IBuilding currentBuilding)
			: base((int)GameCommands.RemoveBuilding)
		{
			_currentBuilding = currentBuilding;
			Request.SlotId = _currentBuilding.SlotId;
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}

		public override void ProcessResponse(RemoveBuildingResponse response)
		{
			if (response.Error != null)
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, base.MessageId);
			}
			List<IBuilding> buildings = new List<IBuilding>
			{
				new Building
				{
					SlotId = Request.SlotId,
					BuildingId = -1
				}
			};
			ServerBuildingsUpdatedEvent serverBuildingsUpdatedEvent = new ServerBuildingsUpdatedEvent().WithBuildings(buildings, ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsPartial);
			// The tasks to drop come from the local task system, not from the reply, and are
			// matched by slot.
			List<long> tasksToRemove = GetTasksToRemove();
			if (tasksToRemove.Count > 0)
			{
				serverBuildingsUpdatedEvent.WithTasksRemoved(tasksToRemove, ServerBuildingsUpdatedEvent.TaskTerminationReason.Cancelled);
			}
			EventsManager.SendEvent<ServerBuildingsUpdatedEvent>(serverBuildingsUpdatedEvent);
			EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
		}

		/// <summary>
		/// Collects the ids of the local building tasks whose slot is the removed building's slot.
		/// The list may be empty.
		/// </summary>
		private List<long> GetTasksToRemove()
		{
			ITaskSystem taskSystem = Systems.Get<ITaskSystem>();
			IList<ITask> tasksForType = taskSystem.GetTasksForType("BUILDING");
			List<long> list = new List<long>();
            for (int i = 0; i < tasksForType.Count; i++)
            {
			    ITask task = tasksForType[i];
			    IBuildingTask buildingTask = task as IBuildingTask;
			    if (buildingTask != null && buildingTask.WodSlotId == _currentBuilding.SlotId)
			    {
			    	list.Add(task.UniqueIdPerType);
			    }
            }
			return list;
		}
		public override void ProcessMockResponse()
		{
			throw new NotImplementedException();
		}
	}
}
