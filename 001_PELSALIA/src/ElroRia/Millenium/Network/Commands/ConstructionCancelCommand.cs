using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Building;
using PELSALIA.Millennium;
using ElroRia.Millenium.Buildings;
using ElroRia.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Millenium.Tasks.Events;
using ElroRia.Moonshots.Millenium.Buildings.Metadata;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using UnityEngine;
using Com.Elroria.Millennium.Protobuf;

using Building=ElroRia.Moonshots.Millenium.Buildings.Data.Building;

namespace ElroRia.Millenium.Network.Commands
{
	/// <summary>
	/// Asks the server to cancel the construction task running in a slot.
	/// </summary>
	public sealed class ConstructionCancelCommand : ClientServerCommand<ConstructionCancelRequest, ConstructionCancelResponse>
	{
		public ConstructionCancelCommand(IBuildingTask currentTask)
			: base((int)GameCommands.ConstructionCancel)
		{
			Request.SlotId = currentTask.WodSlotId;
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}

		public override void ProcessResponse(ConstructionCancelResponse response)
		{
			if (response.Error != null)
			{
				// On error, this only logs and throws, with no dialog unlike the other commands.
				Debug.Log("ConstructBuildingCommand : Failed : " + response.Error.Code);
				throw new CommandException(response.Error, base.MessageId);
			}
			// A reply without error that is not cancelled changes nothing on the client.
			if (!response.IsCancelled)
			{
				return;
			}

			// The building state goes out together with the removal of the cancelled task, marked
			// as canceled.
			EventsManager.SendEvent<ServerBuildingsUpdatedEvent>(new ServerBuildingsUpdatedEvent().WithBuildings(response.Building.ToIBuildingList(), ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsPartial).WithTasksRemoved(new List<long> { response.Taskid }, ServerBuildingsUpdatedEvent.TaskTerminationReason.Cancelled));
			EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
			EventsManager.SendEvent<ConstructionCancelSuccessEvent>(new ConstructionCancelSuccessEvent().Set(response.Building.SlotId, response.Building.WodId));
		}

		public override void ProcessMockResponse()
		{
			MillenniumBuildingSystem buildingSystem = Systems.Get<MillenniumBuildingSystem>();
			IBuilding currentBuilding = buildingSystem.GetBuilding_System(Request.SlotId);
			// The mock reverts to the previous level, found as the entry whose next level is the
			// current building. For level 1, or when no such entry exists, it uses -1.
			long resultLevel = -1;
			IBuildingWod currentBuildingLevel = buildingSystem.GetBuildingWod(currentBuilding.BuildingId);

			if (currentBuildingLevel.Level > 1)
			{
				BuildingWod result = System.Array.Find(buildingSystem.Config.BuildingLevels, temp => temp.NextLevelWodId == currentBuilding.BuildingId);
				resultLevel = result != null ? result.Id : resultLevel;
			}

			var response = new ConstructionCancelResponse
			{
				StatList = new List<Com.Elroria.Millennium.Protobuf.Commons.Stat>(0),
				BaseId = Request.BaseId,
				IsCancelled = true,
				Building = new Com.Elroria.Millennium.Protobuf.Building.Building
				{
					SlotId = Request.SlotId,
					WodId = (int)resultLevel,
				}
			};
			ProcessResponse(response);
		}
	}
}
