/*
 * Requests a time skip on a research task, paid with consumables, with hard currency or by
 * purchase-and-use, and relays the server's reply as events. An error opens a dialog and throws. A
 * returned Research means the skip finished the work, so the research is updated and the task is
 * removed as TaskCompleted. Otherwise the shortened task is parsed and sent as a partial task
 * update. Inventory and stats updates follow.
 */
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Research;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Consumables;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Tasks;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Events;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Research.Commands
{
	public class ResearchTimeSkipCommand : ClientServerCommand<Com.Elroria.Millennium.Protobuf.Research.ResearchTimeSkipRequest,Com.Elroria.Millennium.Protobuf.Research.ResearchTimeSkipResponse>
	{
		public ResearchTimeSkipCommand(long taskId, Dictionary<int, int> consumables, bool useHardCurrency, bool purchaseAndUse) : base((int)GameCommands.ResearchTimeSkip)
		{
			Request.PurchaseAndUse = purchaseAndUse;
			Request.UseHardCurrency = useHardCurrency;
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
			Request.TaskId = taskId;
			// With null consumables the request's list stays unset. Each dictionary entry becomes
			// one Quantity, with the key as WodId and the value as Amount; for example, {5: 2}
			// asks for two of item 5.
			if(consumables!=null)
			{
				Request.ConsumablesToUse = new List<Com.Elroria.Millennium.Protobuf.Commons.Quantity>();
				foreach(int i in consumables.Keys)
				{
					Request.ConsumablesToUse.Add(new Com.Elroria.Millennium.Protobuf.Commons.Quantity
					                             			{
					                             				WodId = i,
					                             				Amount = consumables[i]
					                             			});
				}
			}
		}

		public override void ProcessResponse(Com.Elroria.Millennium.Protobuf.Research.ResearchTimeSkipResponse response)
		{
			if(response.Error!=null)
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
			if(response.Research!=null)
			{
				EventsManager.SendEvent(new ServerResearchUpdatedEvent().Set(new List<Com.Elroria.Millennium.Protobuf.Research.Research>{response.Research}, ServerListCompleteState.ListIsPartial));
				EventsManager.SendEvent(new ServerResearchTasksRemovedEvent().Set(new List<long>{response.TaskId}, TaskTerminationReason.TaskCompleted));
			} else
			{
				ResearchTask researchTask = response.ResearchTask.Parse();				
				EventsManager.SendEvent(new ServerResearchTasksUpdatedEvent().Set(new List<ResearchTask>{researchTask}, ServerListCompleteState.ListIsPartial));
			}
			
			// Inventory is refreshed only when the server returns items, while stats are always
			// refreshed.
			if(response.ItemList!=null)
			{
				EventsManager.SendEvent(new ServerInventoryUpdatedEvent().Set(response.ItemList));
			}
			EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
		}

		public override void ProcessMockResponse()
		{
		}

	}
}
