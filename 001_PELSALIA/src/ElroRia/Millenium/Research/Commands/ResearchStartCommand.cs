/*
 * Asks the server to start research on a characteristic, optionally instantly, in the account's
 * current base, and broadcasts the result. An error opens a dialog and throws before any event is
 * sent. A reply holding a finished Research is sent as a partial research update, and the started
 * event then carries no task. A reply holding a ResearchTask is parsed, sent as a partial task
 * update and attached to the started event. The started event and a stats update follow in both
 * cases.
 */
using Com.Elroria.Millennium.Protobuf.Research;
using PELSALIA.Millennium;
using PELSALIA.Millennium.Network;
using PELSALIA.Millennium.Research;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.Research.Data;
using ElroRia.Millenium.Research.Events;
using ElroRia.Millenium.Tasks;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf;
using ResearchTask = ElroRia.Millenium.Research.Data.ResearchTask;

namespace ElroRia.Millenium.Research.Commands
{
	public class ResearchStartCommand : ClientServerCommand<ResearchStartRequest,ResearchStartResponse>
	{
		public ResearchStartCommand(int characteristicId, bool isInstant) : base((int)GameCommands.ResearchStart)
		{
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
			Request.CharacteristicWodId = characteristicId;
			Request.IsInstant = isInstant;
		}

		public override void ProcessResponse(ResearchStartResponse response)
		{
			if(response.Error!=null)
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
			
			ServerResearchStartedEvent researchStartedEvent = new ServerResearchStartedEvent();
			// Research takes precedence when both are present. If neither is present, the started
			// event is still sent with ResearchTask left null.
			if(response.Research != null)
			{
				List<Com.Elroria.Millennium.Protobuf.Research.Research> researchList = new List<Com.Elroria.Millennium.Protobuf.Research.Research>();
				researchList.Add(response.Research);
				
				EventsManager.SendEvent(new ServerResearchUpdatedEvent().Set(researchList, ServerListCompleteState.ListIsPartial));
				researchStartedEvent.SetNoTaskCreatedFromResearch();
			} else if(response.ResearchTask != null)
			{
				ResearchTask task = response.ResearchTask.Parse();
				
				List<ResearchTask> researchTasks = new List<ResearchTask>();
				researchTasks.Add(task);
				
				EventsManager.SendEvent(new ServerResearchTasksUpdatedEvent().Set(researchTasks, ServerListCompleteState.ListIsPartial));
				researchStartedEvent.Set(task);
			}
			EventsManager.SendEvent(researchStartedEvent);
			EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
			
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
