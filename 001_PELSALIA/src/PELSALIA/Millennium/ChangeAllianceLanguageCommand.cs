/*
 * Asks the server to change an alliance's language and relays the outcome. The constructor fills
 * the request from the alliance id and language id. On success ProcessResponse raises a
 * payload-free language-changed signal, then a general alliance update carrying the reply's
 * alliance. On error it shows a dialog and throws CommandException. Mock processing is refused by
 * throwing NotImplementedException.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.General;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    public class ChangeAllianceLanguageCommand : ClientServerCommand<ChangeAllianceLanguageRequest, ChangeAllianceLanguageResponse>
    {
        public ChangeAllianceLanguageCommand(long allianceId, int languageWodId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_CHANGE_ALLIANCE_LANGUAGE) // 142
        {
            Request.AllianceId = allianceId;
            Request.NewLanguageWodId = languageWodId;
        }

        public override void ProcessResponse(ChangeAllianceLanguageResponse response)
        {
            if (response.Error == null)
            {
                // Sent with a null payload, so listeners get only the signal; the new alliance
                // data arrives in the next event.
                EventsManager.SendEvent<ServerChangedAllianceLanguageEvent>(null);
                // Sent after the language signal, in this order.
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                return;
            }

            // Opens the error dialog before the exception stops further processing.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("ChangeAllianceLanguageCommand is too complex to mock");
        }
    }
}
