/*
 * Asks the server to set the number of seconds until a delayed runnable executes, selected by a
 * class id and a time-manager class type. Unlike the stabilize-time cheat, the teleport-finished
 * event is raised only when the reply carries no error. A failing reply throws with this command's
 * message id and shows no dialog. Mock processing passes a freshly constructed response through
 * ProcessResponse.
 */
namespace ElroRia.Millenium.Network.Commands
{
	using System;
	using Com.Elroria.Millennium.Protobuf;
	using PELSALIA.Millennium;
	using ElroRia.Moonshots.CoreNetwork;
	using ElroRia.Moonshots.Millenium.Consumables.Events;
	using ElroRia.Moonshots.Millenium.Network.Exceptions;
	using ElroRia.Moonshots.Shared;

	public class ExecuteDelayedRunnableCheatCommand : ClientServerCommand<ExecuteDelayedRunnableCheatRequest, ExecuteDelayedRunnableCheatResponse> 
	{
		public ExecuteDelayedRunnableCheatCommand(Int64 uniqueClassId, UniqueTimeManagerClassType uniqueTimeManagerClassType, Int64 secondsUntilExecution) : base((Int32)global::ElroRia.Moonshots.CoreNetwork.MessageId.ExecuteDelayedRunnableCheatRequest) 
		{
			Request.UniqueClassId = uniqueClassId;
			Request.UniqueTimeManagerClassType = uniqueTimeManagerClassType;
			Request.SecondsUntilExecution = secondsUntilExecution;
		}

		public override void ProcessMockResponse()
		{
			ExecuteDelayedRunnableCheatResponse response = new ExecuteDelayedRunnableCheatResponse();
			ProcessResponse(response);			
		}

		public override void ProcessResponse(ExecuteDelayedRunnableCheatResponse response)
		{
			if (response.Error == null)
			{			
				// Listeners receive this event only after a successful reply.
				EventsManager.SendEvent<TeleportPlayerBaseFinishedEvent>(new TeleportPlayerBaseFinishedEvent());
			} 
			else
			{
				throw new CommandException(response.Error, MessageId);
			}
		}
	}
}
