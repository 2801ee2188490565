/*
 * Makes the current player leave an alliance and clears alliance-related client state. The
 * constructor sets the alliance id. On success ProcessResponse publishes the updated player save,
 * a payload-free left signal, and a rally count of zero. On error it opens a dialog and throws
 * CommandException. Mock processing throws NotImplementedException.
 */
using Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy;
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System;

namespace PELSALIA.Millennium
{
    public class LeaveAllianceCommand : ClientServerCommand<LeaveAllianceRequest, LeaveAllianceResponse>
    {
        public LeaveAllianceCommand(long allianceId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_LEAVE_ALLIANCE) // 93
        {
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(LeaveAllianceResponse response)
        {
            if (response.Error == null)
            {
                // The player save is updated first, so left-alliance listeners already see the new
                // player state.
                EventsManager.SendEvent(new ServerUpdatedPlayerSaveEvent().Set(response.CurrentPlayer));
                EventsManager.SendEvent<ServerAllianceLeftEvent>(null);
                // Zero is sent directly because the reply has no rally count, and after leaving
                // the player has no alliance to target.
                EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(0));
                return;
            }

            // No state events are sent on failure.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("LeaveAllianceCommand is too complex to mock");
        }
    }
}
