/*
 * Sends a request to block or unblock other alliances on behalf of one alliance, then turns the
 * server reply into client events. The constructor fills the request. ProcessResponse treats a
 * null Error as success and publishes the blocked-alliance list; any other reply shows an error
 * dialog and throws. ProcessMockResponse builds a reply locally and sends it through the same
 * ProcessResponse path.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;

namespace PELSALIA.Millennium
{
    class BlockUnblockAllianceCommand : ClientServerCommand<BlockUnblockAllianceRequest, BlockUnblockAllianceResponse>
    {
        public BlockUnblockAllianceCommand(long allianceId, List<BlockUnblockAllianceParameters> targetAlliances) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_BLOCK_UNBLOCK_ALLIANCES) // 104
        {
            Request.AllianceId = allianceId;
            // Both arguments are assigned to Request without checks, so the server decides what an
            // empty target list means.
            Request.TargetAlliances = targetAlliances;
        }

        public override void ProcessResponse(BlockUnblockAllianceResponse response)
        {
            if (response.Error == null)
            {
                // The event carries response.BlockedAlliances exactly as the server returned it.
                EventsManager.SendEvent(new ServerBlockedUnblockAllianceEvent().Set(response.BlockedAlliances));
                return;
            }

            // The dialog opens before the throw, so the player sees the error even if the caller
            // catches the CommandException.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            // The mock reply holds an empty blocked list, so listeners receive an empty
            // collection.
            var response = new BlockUnblockAllianceResponse
            {
                BlockedAlliances = new List<Com.Elroria.Millennium.Protobuf.Alliance.Alliance>()
            };
            ProcessResponse(response);
        }
    }
}
