/*
 * Queries one alliance by id and publishes the result. The constructor sets the alliance id.
 * ProcessResponse sends the query event with the returned alliance when Error is null, and
 * otherwise opens a dialog and throws CommandException. Mocking is not supported.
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
    public class GetAllianceQueryCommand : ClientServerCommand<GetAllianceRequest, GetAllianceResponse>
    {
        public GetAllianceQueryCommand(long allianceId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_GET_ALLIANCE) // 108
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(GetAllianceResponse response)
        {
            if (response.Error == null)
            {
                // This uses a query-specific event rather than ServerAllianceUpdatedEvent, so
                // alliance-update listeners are not triggered by a lookup.
                EventsManager.SendEvent(new ServerGotAllianceQueryEvent().Set(response.Alliance));
                return;
            }

            // The dialog is shown before the throw, so the error is visible even if the exception
            // is caught.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("GetAllianceQueryCommand is too complex to mock");
        }
    }
}
