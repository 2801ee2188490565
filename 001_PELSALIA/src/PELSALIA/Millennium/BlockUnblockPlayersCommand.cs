/*
 * Sends a request to block or unblock individual players for one alliance and reports the result
 * through events. The constructor fills the request. ProcessResponse treats a null Error as
 * success and publishes the server's blocked-player list; otherwise it shows a dialog and then
 * throws. ProcessMockResponse builds an empty reply and routes it through ProcessResponse, just as
 * a server reply would be handled.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Recruitment;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;

namespace PELSALIA.Millennium
{
    public class BlockUnblockPlayersCommand : ClientServerCommand<BlockUnblockPlayerRequest, BlockUnblockPlayerResponse>
    {
        public BlockUnblockPlayersCommand(long allianceId, List<BlockUnblockPlayerParameters> targetPlayers) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_BLOCK_UNBLOCK_PLAYERS) // 103
        {
            Request.AllianceId = allianceId;
            // The list is assigned as given; no filtering or duplicate removal happens on the
            // client.
            Request.TargetPlayers = targetPlayers;
        }

        public override void ProcessResponse(BlockUnblockPlayerResponse response)
        {
            if (response.Error == null)
            {
                // Blocked players come back as PlayerWithMight entries and are forwarded without
                // change.
                EventsManager.SendEvent(new ServerBlockedUnblockPlayersEvent().Set(response.BlockedPlayers));
                return;
            }

            // On failure no event is sent, so any listener state from earlier replies stays as it
            // was.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            // An empty PlayerWithMight list stands in for the server's answer.
            var response = new BlockUnblockPlayerResponse
            {
                BlockedPlayers = new List<Com.Elroria.Millennium.Protobuf.Player.PlayerWithMight>()
            };
            ProcessResponse(response);
        }
    }
}
