/*
 * Removes one or more members from an alliance and spreads the result to the client. The
 * constructor sends the alliance id and the ids of the players to kick. On success ProcessResponse
 * publishes the updated alliance, the kicked members, a request to drop those members' help
 * entries, and the rally count when the reply carries one. On error it opens a dialog and throws.
 * Mocking is not supported.
 */
using ElroRia.Millenium.Network.Utils;
using ElroRia.Moonshots.CoreNetwork;
using ElroRia.Moonshots.Millenium.Network;
using ElroRia.Moonshots.Millenium.Network.Exceptions;
using ElroRia.Moonshots.Shared;
using System.Collections.Generic;
using System;
using Com.Elroria.Millennium.Protobuf.Alliance.Hierarchy;

namespace PELSALIA.Millennium
{
    public class KickAllianceMemberCommand : ClientServerCommand<KickAllianceMembersRequest, KickAllianceMembersResponse>
    {
        public KickAllianceMemberCommand(long allianceId, List<long> playerToKickIds) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_KICK_ALLIANCE_MEMBERS) // 97
        {
            Request.AllianceId = allianceId;
            // Several players can be kicked in one request. The list is passed on without checking
            // it for duplicates or emptiness.
            Request.PlayerToKickIds = playerToKickIds;
        }

        public override void ProcessResponse(KickAllianceMembersResponse response)
        {
            if (response.Error == null)
            {
                EventsManager.SendEvent(new ServerAllianceUpdatedEvent().Set(response.Alliance));
                // The kicked members come from the reply, not from the request, so the server's
                // list decides who counts as removed.
                EventsManager.SendEvent(new ServerAllianceMemberKickedEvent().Set(response.MembersKicked));
                // The same kicked list is also used to remove those players' help entries from the
                // client.
                EventsManager.SendEvent(new RemoveAllianceHelpOfPlayerIdsEvent().Set(response.MembersKicked));

                // The rally count is optional; when it is null, the previous count is kept.
                if (response.RallyCountTargetingMembers != null)
                {
                    EventsManager.SendEvent(new AttacksTargetingAllianceCountChangedEvent().Set(response.RallyCountTargetingMembers.RallyCountTargetingMembers));
                }
                return;
            }

            // On failure no events are sent; the dialog opens, then the exception propagates.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("KickAllianceMemberCommand is too complext to mock");
        }
    }
}
