/*
 * Requests a new rank for one member of an alliance and forwards the result. The constructor
 * copies the alliance id, the player id and the rank id into the request. ProcessResponse treats a
 * null Error as success and publishes only the updated member record; any error shows a dialog and
 * raises CommandException. Mocking is not supported, so ProcessMockResponse throws.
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
    public class ChangeAllianceMemberRankCommmand : ClientServerCommand<ChangeAllianceMemberRankRequest, ChangeAllianceMemberRankResponse>
    {
        public ChangeAllianceMemberRankCommmand(long allianceId, long promotedPlayerId, int rankWodId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_CHANGE_ALLIANCE_MEMBER_RANK) // 94
        {
            Request.AllianceId = allianceId;
            Request.PlayerId = promotedPlayerId;
            // The rank is sent by its id; the client does not check whether the rank is allowed.
            Request.NewRankWodId = rankWodId;
        }

        public override void ProcessResponse(ChangeAllianceMemberRankResponse response)
        {
            if (response.Error == null)
            {
                // Only the changed member is published, not the whole alliance or member list.
                EventsManager.SendEvent(new ServerAllianceMemberUpdatedEvent().Set(response.UpdatedMember));
                return;
            }

            // The dialog is shown first, and then the exception carries the error and this
            // command's MessageId to the caller.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("ChangeAllianceMemberRankCommmand is too complex to mock");
        }
    }
}
