/*
 * Asks the server to pay out, as a cheat, the offer price identified by a wod id. A successful
 * response changes nothing on the client. An error opens an error dialog and throws a
 * CommandException with the message id.
 */
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Shared;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands
{
	public sealed class PayoutCheatCommand : ClientServerCommand<PayoutCheatRequest, PayoutCheatResponse>
	{
		public PayoutCheatCommand(int offerPriceWodId) : base((int)GameCommands.PayoutCheat)
		{
			Request.OfferPriceWodId = offerPriceWodId;
		}

		
		public override void ProcessResponse(PayoutCheatResponse response)
		{
			if (response.Error == null)
			{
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
