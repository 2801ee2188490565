/*
 * Sends a new status message for the player's profile and forwards the whole reply, error
 * included, in one ProfileStatusChangeResponseEvent. This command never throws, unlike its
 * siblings, so listeners must check the error field themselves.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Millenium.PlayerProfile;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public class PlayerProfileChangeStatusCommand : ClientServerCommand<ChangePlayerStatusRequest, ChangePlayerStatusResponse>
	{
		public PlayerProfileChangeStatusCommand(string StatusMessage) : base((int)GameCommands.PlayerProfileChangeStatus)
		{
			this.Request.Message = StatusMessage;
		}

		public override void ProcessResponse(ChangePlayerStatusResponse response)
		{
			EventsManager.SendEvent(new ProfileStatusChangeResponseEvent(response.Error, response.Message));
		}

		public override void ProcessMockResponse()
		{
		}
	}
}
