/*
 * Ages the player's account on the server by a number of seconds. On success it sends an offers
 * query event with no payload, so offers are queried again after the change. On failure it shows
 * an error dialog and throws a CommandException that carries the message id.
 */
using Com.Elroria.Millennium.Protobuf.Account;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Millenium.Payments.Events;
using ElroRia.Moonshots.Shared;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class AgeAccountCheatCommand : ClientServerCommand<AgeAccountCheatRequest, AgeAccountCheatResponse>
	{
		public AgeAccountCheatCommand(int secondsToAge) : base((int)GameCommands.AgeAccountCheat)
		{
			Request.SecondsToAgeAccount = secondsToAge;
		}

		
		public override void ProcessResponse(AgeAccountCheatResponse response)
		{
			if (response.Error == null)
			{
				// Force trigger query for new offers
				EventsManager.SendEvent<OffersAvailableQueryEvent>(null);
			}
			else
			{
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		
		public override void ProcessMockResponse()
		{
		}
	}
}
