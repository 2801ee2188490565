/*
 * Disbands an alliance and updates the client once the server confirms. The constructor sends only
 * the alliance id. On success ProcessResponse first publishes the refreshed player save from the
 * reply, then a payload-free disbanded signal. On error it opens a dialog and throws
 * CommandException. Mock processing is refused with NotImplementedException.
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
    public class DisbandAllianceCommand : ClientServerCommand<DisbandAllianceRequest, DisbandAllianceResponse>
    {
        public DisbandAllianceCommand(long allianceId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_DISBAND_ALLIANCE) // 96
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(DisbandAllianceResponse response)
        {
            if (response.Error == null)
            {
                // The player data is updated before the disband signal, so listeners of that
                // signal see the new player save.
                EventsManager.SendEvent(new ServerUpdatedPlayerSaveEvent().Set(response.Player));
                // A null payload: the event works only as a signal.
                EventsManager.SendEvent<ServerDisbandedAllianceEvent>(null);
                return;
            }

            // No events are sent on failure; the dialog opens and then the exception propagates.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("DisbandAllianceCommand is too complex to mock");
        }
    }
}
