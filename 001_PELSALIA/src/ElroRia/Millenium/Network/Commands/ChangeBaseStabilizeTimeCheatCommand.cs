namespace ElroRia.Millenium.Network.Commands
{
	using System;
	using Com.Elroria.Millennium.Protobuf.Base;
	using PELSALIA.Millennium;
	using ElroRia.Moonshots.CoreNetwork;
	using ElroRia.Moonshots.Millenium.Consumables.Events;
	using ElroRia.Moonshots.Millenium.Network.Exceptions;
	using ElroRia.Moonshots.Shared;

	public class ChangeBaseStabilizeTimeCheatCommand : ClientServerCommand<ChangeBaseStabilizeTimeCheatRequest, ChangeBaseStabilizeTimeCheatResponse>
	{
		public ChangeBaseStabilizeTimeCheatCommand(Int64 secondsUntilStabilized) : base((Int32)MessageId.BaseChangeBaseStabilizeTimeCheatRequest) 
		{
				// The base id is read when the command is built, not when the reply arrives.
				Int64 baseId = Systems.Get<AccountSystem>().BaseId;
                Request.BaseId = baseId;
				Request.SecondsUntilStabilized = secondsUntilStabilized;
		}

		public override void ProcessMockResponse()
		{
				ChangeBaseStabilizeTimeCheatResponse response = new ChangeBaseStabilizeTimeCheatResponse();
				ProcessResponse(response);			
		}

		public override void ProcessResponse(ChangeBaseStabilizeTimeCheatResponse response)
		{
				// This event is sent before the error check, so it fires on both success and
				// error.
				EventsManager.SendEvent<TeleportPlayerBaseFinishedEvent>(new TeleportPlayerBaseFinishedEvent());
				// No error dialog is opened here; the error only goes out as the exception.
				if (response.Error != null)
                {
                        // The message id is written out here instead of using the MessageId
                        // property.
                        throw new CommandException(response.Error, (Int32)MessageId.BaseChangeBaseStabilizeTimeCheatRequest);
                }
		}
	}
}
