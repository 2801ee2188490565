using System;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Building;
using Com.Elroria.Millennium.Protobuf.Commons;
using PELSALIA.Millennium;
using ElroRia.Millenium.Buildings;
using ElroRia.Millennium;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Buildings.Data;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
    /// <summary>
    /// Asks the server to shorten or finish a construction task using consumables, hard currency,
    /// or both.
    /// </summary>
    public sealed class ConstructionTimeSkipCommand : ClientServerCommand<ConstructionTimeSkipRequest, ConstructionTimeSkipResponse>
	{
		public ConstructionTimeSkipCommand(int slotId, Dictionary<int, int> consumables, bool useHardCurrency, bool purchaseAndUse)
			: base((int)GameCommands.ConstructionTimeSkip)
		{
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
			Request.SlotId = slotId;
			Request.UseHardCurrency = useHardCurrency;
			Request.PurchaseAndUse = purchaseAndUse;
			// With null consumables, ConsumablesToUse is left unset. Otherwise there is one
			// quantity per dictionary key, in dictionary order.
			if (consumables != null)
			{
				Request.ConsumablesToUse = new List<Quantity>();
				foreach (int key in consumables.Keys)
				{
					Request.ConsumablesToUse.Add(new Quantity
					{
						WodId = key,
						Amount = consumables[key]
					});
				}
			}
		}

		public override void ProcessResponse(ConstructionTimeSkipResponse response)
		{
			if (response.Error != null)
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, base.MessageId);
			}

			ServerBuildingsUpdatedEvent serverBuildingsUpdatedEvent = new ServerBuildingsUpdatedEvent();
			// A reply without a building task means the task is complete. It is removed as
			// finished and slot restrictions are refreshed, while a remaining task is sent as a
			// partial update.
			bool taskFinished = response.BuildingTask == null;
			if (taskFinished)
			{
				serverBuildingsUpdatedEvent.WithTasksRemoved(new List<long> { response.TaskId }, ServerBuildingsUpdatedEvent.TaskTerminationReason.Completed);
				EventsManager.SendEvent<ServerSlotsUpdatedEvent>(new ServerSlotsUpdatedEvent().Set(response.SlotRestrictionWodIds));
			}
			else
			{
				serverBuildingsUpdatedEvent.WithTasksUpdated(response.BuildingTask.ToIBuildingTaskList(), ServerBuildingsUpdatedEvent.ServerListCompleteState.ServerListIsPartial);
			}
			EventsManager.SendEvent<ServerBuildingsUpdatedEvent>(serverBuildingsUpdatedEvent);

			EventsManager.SendEvent<ServerStatsUpdatedEvent>(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));

			// The inventory event is sent only when items came back, so an empty list leaves the
			// inventory unchanged.
			if (response.ItemList != null && response.ItemList.Count > 0)
			{
				EventsManager.SendEvent<ServerInventoryUpdatedEvent>(new ServerInventoryUpdatedEvent().Set(response.ItemList));
			}
		}

		public override void ProcessMockResponse()
		{
			throw new NotImplementedException();
		}
	}
}
