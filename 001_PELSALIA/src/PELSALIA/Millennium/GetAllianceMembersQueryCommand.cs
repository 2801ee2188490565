/*
 * Fetches the member list of one alliance and publishes it as a single event. The constructor sets
 * only the alliance id. On a reply with a null Error, ProcessResponse sends the members-updated
 * event. Any other reply opens an error dialog and throws CommandException. Mock processing throws
 * NotImplementedException.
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
    public class GetAllianceMembersQueryCommand : ClientServerCommand<GetAllianceMembersRequest, GetAllianceMembersResponse>
    {
        public GetAllianceMembersQueryCommand(long allianceId) : base((int)global::ElroRia.Moonshots.CoreNetwork.MessageId.NETWORK_RPC_GET_ALLIANCE_MEMBERS) // 98
        {
            // The only input: the id of the alliance whose members are requested.
            Request.AllianceId = allianceId;
        }

        public override void ProcessResponse(GetAllianceMembersResponse response)
        {
            if (response.Error == null)
            {
                // The full member list from the reply goes out in one event.
                EventsManager.SendEvent(new ServerAllianceMembersUpdatedEvent().Set(response.AllianceMembers));
                return;
            }

            // On error no members event is sent, so earlier data stays in place.
            CommandsUtils.OpenErrorDialog(response.Error);
            throw new CommandException(response.Error, MessageId);
        }

        public override void ProcessMockResponse()
        {
            throw new NotImplementedException("GetAllianceMembersQueryCommand is too complex to mock");
        }
    }
}
