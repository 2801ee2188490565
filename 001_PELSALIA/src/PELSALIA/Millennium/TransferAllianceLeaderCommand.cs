/*
 * Hands alliance leadership to another member and updates the client. The constructor sends the
 * alliance id and the new leader's player id. On success ProcessResponse first publishes a
 * leadership-transferred event with the previous leader and the alliance, then a general alliance
 * update with that same alliance. On error it opens a dialog and throws CommandException. Mocking
 * is not supported.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System;
using Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy;

namespace PELSALIA.Millennium
{
    public class TransferAllianceLeaderCommand : ClientServerCommand<TransferAllianceLeaderRequest, TransferAllianceLeaderResponse>
    {
        public TransferAllianceLeaderCommand(long allianceId, long newAllianceLeaderId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_TRANSFER_ALLIANCE_LEADER) // 95
        {
            Request.AllianceId = allianceId;
            // Only the new leader's id is sent; the old leader is given back in the reply.
            Request.NewAllianceLeaderId = newAllianceLeaderId;
        }

        public override void ProcessResponse(TransferAllianceLeaderResponse response)
        {
            if (response.Error == null)
            {
                // The transfer event is sent before the general update, and both use the same
                // response.Alliance.
                EventsManager.SendEvent(new ServerAllianceLeadershipTransferedEvent().Set(response.OldLeader, response.Alliance));
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                return;
            }

            // The error dialog opens first, then the exception carries the error and the
            // MessageId.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("TransferAllianceLeaderCommand is too complex to mock");
        }
    }
}
