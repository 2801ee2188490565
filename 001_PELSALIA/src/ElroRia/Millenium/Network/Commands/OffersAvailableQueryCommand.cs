/*
 * Asks the server which offers are currently available and broadcasts them along with the seconds
 * left until they reset. On an error reply it opens the shared error dialog and then throws a
 * CommandException with this command's message id, so callers still see the failure after the
 * dialog.
 */
using Com.Elroria.Millennium.Protobuf.Payment;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using Com.Elroria.Millennium.Protobuf;

namespace ElroRia.Millenium.Network.Commands {
	public class OffersAvailableQueryCommand : ClientServerCommand<OffersAvailableQueryRequest, OffersAvailableQueryResponse> {
		public OffersAvailableQueryCommand() : base((int)GameCommands.OffersAvailableQuery) {}

		public override void ProcessResponse(OffersAvailableQueryResponse response) {
			if (response.Error == null) {
				EventsManager.SendEvent(
					new ServerOffersUpdatedEvent().Set(response.OfferList, response.SecondsUntilReset));
			} else {
				CommandsUtils.OpenErrorDialog(response.Error);
				throw new CommandException(response.Error, MessageId);
			}
		}

		public override void ProcessMockResponse() {
		}
	}
}
