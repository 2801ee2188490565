/*
 * Asks the server to cancel a research task in the account's current base and turns the reply into
 * client events. An error opens a dialog and throws, so no events are sent. Otherwise a removal
 * event with TaskCancelled is sent only when the server confirms the cancel, and a stats update is
 * sent in either case.
 */
using PELSALIA.Millennium;
using PELSALIA.Millennium.Research;
using PELSALIA.Millennium.Tasks;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Millenium.RequirementSystem;
using ElroRia.Millenium.Tasks;
using ElroRia.Millennium;
using ElroRia.Millennium.Stats;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Research.Commands
{
	public class ResearchCancelCommand : ClientServerCommand<Com.Elroria.Millennium.Protobuf.Research.ResearchCancelRequest,Com.Elroria.Millennium.Protobuf.Research.ResearchCancelResponse>
	{
		public ResearchCancelCommand(long taskId) : base((int)GameCommands.ResearchCancel)
		{
			Request.TaskId = taskId;
			Request.BaseId = Systems.Get<AccountSystem>().BaseId;
		}

		public override void ProcessResponse(Com.Elroria.Millennium.Protobuf.Research.ResearchCancelResponse response)
		{
			if(response.Error!=null)
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
			
			if(response.IsCanceled)
			{
				EventsManager.SendEvent(new ServerResearchTasksRemovedEvent().Set(new System.Collections.Generic.List<long>{response.TaskId}, TaskTerminationReason.TaskCancelled));
			}
			EventsManager.SendEvent(new ServerStatsUpdatedEvent().Set(response.StatList.ToValueStatList()));
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
